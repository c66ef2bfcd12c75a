/*
 * Builds cubic Bézier paths from this node to each curve in next, in the editor as well as in play
 * mode, and can line each path with copies of pointObject. Each frame Update sizes the Path list
 * to match next and places a start point on a circle around this node, on the side facing away
 * from the previous curve's incoming path. It then gives each Path that point and the shared start
 * magnet, and the Path adds its own end point and end magnet and samples the curve. The magnets
 * are handle Transforms under a "MagnetPoints" child that act as the inner control points.
 * OnEnable destroys all generated children, so SaveMagnet copies the handle positions into
 * serialized fields every frame and the handles are rebuilt from them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public partial class BezierCurve : MonoBehaviour
{
    private const string MAGNET_NAME = "MagnetPoints";

    private const float ALMOST_EQUAL_CONST = 0.001f;

    /// <summary>
    /// When true each Path keeps spawned point objects along its curve; when false Path.Update
    /// destroys them.
    /// </summary>
    public bool generatePoint;
    public GameObject pointObject;

    /// <summary>
    /// Number of samples per curve, taken at evenly spaced t from 0 to 1 inclusive; 15 gives steps
    /// of 1/14.
    /// </summary>
    [Space]
    public int approximationDetail = 15;

    public float distanceBetweenPoints = 2f;

    /// <summary>
    /// Radius of the circle around this node plus centerOffset; incoming paths end and outgoing
    /// paths start on it.
    /// </summary>
    public float circleSize = 5;

    /// <summary>
    /// Distance from a path's start or end point to its default magnet handle.
    /// </summary>
    public float magnet = 5;

    [Space]
    public Vector3 centerOffset = Vector3.zero;

    private List<Path> nextPathes = new List<Path>();

    /// <summary>
    /// Second control point shared by every outgoing path; UpdateStartPoint creates it when it is
    /// missing.
    /// </summary>
    [Space]
    private Transform startMagnet;

    /// <summary>
    /// The curve whose next array lists this one; its path end sets the direction of this curve's
    /// start point.
    /// </summary>
    public BezierCurve previous;

    [HeavyDutyInspector.ReorderableArray]
    public BezierCurve[] next;

    [HeavyDutyInspector.Button("Default Magnet", "DefaultMagnet")]
    [Space]
    public bool buttonDefaultMagnet;

    /// <summary>
    /// Saved handle positions; Vector3.zero counts as not saved and is replaced by a computed
    /// position when a handle is rebuilt.
    /// </summary>
    [Space]
    public Vector3 startMagnetPosition;

    public List<Vector3> endMagnetPositions;

    private Vector3 start;

    bool wasGenerated = false;

    GameObject magnetPoints;

    /// <summary>
    /// ClearOldData runs first so stale children are gone before UpdateSize recreates the paths.
    /// </summary>
    private void OnEnable()
    {
        ClearOldData();

        UpdateSize();
    }

    /// <summary>
    /// endMagnetPositions is rebuilt in nextPathes order, so index i matches next[i].
    /// </summary>
    private void SaveMagnet()
    {
        if (startMagnet != null)
        {
            startMagnetPosition = startMagnet.position;
        }

        if (nextPathes.Count > 0)
        {
            if (endMagnetPositions == null)
            {
                endMagnetPositions = new List<Vector3>();
            }

            endMagnetPositions.Clear();
            foreach (var item in nextPathes)
            {
                endMagnetPositions.Add(item.endMagnet.position);
            }
        }
    }

    public void DefaultMagnet()
    {
        // This also creates the MagnetPoints root that the loop below passes to each path.
        UpdateStartPoint(true);

        foreach (var item in nextPathes)
        {
            item.DefaultMagnet(magnetPoints.transform);
        }
    }

    /// <summary>
    /// Destroys the objects the current paths own, then any leftover children named Path.NAME or
    /// MAGNET_NAME that nextPathes no longer references.
    /// </summary>
    private void ClearOldData()
    {
        foreach (var path in nextPathes)
        {
            path.Destroy();
        }

        nextPathes.Clear();

        for (int i = 0; i < transform.childCount; i++)
        {
            var current = transform.GetChild(i).gameObject;
            if (current.name.Equals(Path.NAME))
            {
                DestroyImmediate(current);
                // Destroying shifts later children down one index, so i steps back to check the
                // child that moved into this slot.
                i--;
            }
            else if (current.name.Equals(MAGNET_NAME))
            {
                DestroyImmediate(current);
                i--;
            }
        }
    }

    /// <summary>
    /// Grows or trims nextPathes and endMagnetPositions to next.Length, then refreshes each path's
    /// target and parent. Example: 3 entries in next and 5 paths destroys paths 4 and 3, then
    /// RemoveRange(3, 2) drops them.
    /// </summary>
    private void UpdateSize()
    {
        if (next.Length > nextPathes.Count)
        {
            for (int i = nextPathes.Count; i < next.Length; i++)
            {
                nextPathes.Add(new Path());
            }
        }

        if (next.Length > endMagnetPositions.Count)
        {
            for (int i = endMagnetPositions.Count; i < next.Length; i++)
            {
                endMagnetPositions.Add(Vector3.zero);
            }
        }

        if (next.Length < nextPathes.Count)
        {
            // Each removed path's objects are destroyed first, since nothing references them after
            // RemoveRange.
            for (int i = nextPathes.Count - 1; i >= next.Length; i--)
            {
                nextPathes[i].Destroy();
            }
            nextPathes.RemoveRange(next.Length, nextPathes.Count - next.Length);
        }

        if (next.Length < endMagnetPositions.Count)
        {
            endMagnetPositions.RemoveRange(next.Length, endMagnetPositions.Count - next.Length);
        }

        for (int i = 0; i < next.Length; i++)
        {
            nextPathes[i].RefreshData(pointObject, transform, next[i]);
        }
    }

    private void UpdateMagnetPointsRoot()
    {
        if (magnetPoints == null)
        {
            magnetPoints = new GameObject(MAGNET_NAME);

            magnetPoints.transform.SetParent(transform);
            magnetPoints.transform.localPosition = Vector3.zero;
            magnetPoints.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Creates the start handle when it is missing, at the saved position if there is one; force
    /// also moves it to the computed position.
    /// </summary>
    private void UpdateStartPoint(bool force)
    {
        UpdateMagnetPointsRoot();

        if (startMagnet == null)
        {
            startMagnet = new GameObject("StartMagnet").transform;
            startMagnet.SetParent(magnetPoints.transform);
            startMagnet.position = (startMagnetPosition == Vector3.zero) ? CalcStartMagnetPoint() : startMagnetPosition;
            startMagnet.localScale = Vector3.one;
        }

        if (force)
        {
            startMagnet.SetParent(magnetPoints.transform);
            startMagnet.position = CalcStartMagnetPoint();
            startMagnet.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// UpdateSize must run before the loop indexes nextPathes and endMagnetPositions, and
    /// UpdateStartPoint before startMagnet and magnetPoints are read.
    /// </summary>
    private void Update()
    {
        UpdateSize();

        if (next.Length > 0)
        {
            start = CalcStartPoint();

            UpdateStartPoint(false);

            for (int i = 0; i < next.Length; i++)
            {
                nextPathes[i].Update(start, startMagnet.position, distanceBetweenPoints, approximationDetail, magnetPoints.transform, generatePoint, endMagnetPositions[i]);
            }

            Path.DebugDrawPoint(startMagnet.position, Color.green, 1.5f);
        }

        SaveMagnet();
    }

    /// <summary>
    /// Linear search by reference; returns -1 when the curve is not in next.
    /// </summary>
    private int FindIndex(BezierCurve bezierCurve)
    {
        for (int i = 0; i < next.Length; i++)
        {
            if (next[i] == bezierCurve)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Without previous the start sits circleSize along +x. Example with previous: center at the
    /// origin, circleSize 5 and previous end at (-10, 0, 0) give direction (1, 0, 0) and start (5,
    /// 0, 0).
    /// </summary>
    private Vector3 CalcStartPoint()
    {
        if (previous == null)
        {
            return transform.position + centerOffset + new Vector3(circleSize, 0, 0);
        }
        else
        {
            // Brings previous's path list up to date so this curve's entry exists and knows its
            // target and parent; this curve must be listed in previous.next.
            previous.UpdateSize();

            return transform.position + centerOffset + (transform.position - previous.nextPathes[previous.FindIndex(this)].CalcEndPoint()).normalized * circleSize;
        }
    }

    /// <summary>
    /// Moves a further magnet units outward along the start point's direction, or along +x for a
    /// root curve.
    /// </summary>
    private Vector3 CalcStartMagnetPoint()
    {
        if (previous == null)
        {
            return CalcStartPoint() + new Vector3(1, 0, 0) * magnet;
        }
        else
        {
            return CalcStartPoint() + (CalcStartPoint() - previous.nextPathes[previous.FindIndex(this)].CalcEndPoint()).normalized * magnet;
        }
    }

    [Serializable]
    public partial class Path
    {
        /// <summary>
        /// One outgoing path: it owns a "PathFrom" child that holds its spawned points and an
        /// "EndMagnet" handle, and it recomputes its curve toward target each frame.
        /// </summary>
        public const string NAME = "PathFrom";

        public GameObject pathFrom;

        public Vector3 end;

        public Transform endMagnet;

        private GameObject pointObject;

        private BezierCurve target;

        private Transform parent;

        /// <summary>
        /// UpdateSize calls this every frame; the PathFrom child is created only when it does not
        /// exist yet.
        /// </summary>
        public void RefreshData(GameObject pointObject, Transform parent, BezierCurve target)
        {
            this.pointObject = pointObject;
            this.target = target;
            this.parent = parent;

            if (pathFrom == null)
            {
                pathFrom = new GameObject(NAME);

                pathFrom.transform.SetParent(parent);
                pathFrom.transform.localPosition = Vector3.zero;
                pathFrom.transform.localScale = Vector3.one;
            }
        }

        public void DefaultMagnet(Transform magnetPoints)
        {
            UpdateEndPoint(magnetPoints, Vector3.zero, true);
        }

        /// <summary>
        /// Follows the pattern of UpdateStartPoint: the handle is created at the saved position
        /// unless that is zero, and force resets it to the computed position.
        /// </summary>
        private void UpdateEndPoint(Transform magnetPoints, Vector3 endMagnetPosition, bool force)
        {
            if (endMagnet == null)
            {
                endMagnet = new GameObject("EndMagnet").transform;
                endMagnet.SetParent(magnetPoints);
                endMagnet.position = (endMagnetPosition == Vector3.zero) ? CalcEndMagnetPoint() : endMagnetPosition;
                endMagnet.localScale = Vector3.one;
            }

            if (force)
            {
                endMagnet.SetParent(magnetPoints);
                endMagnet.position = CalcEndMagnetPoint();
                endMagnet.localScale = Vector3.one;
            }
        }

        public void Update(Vector3 start, Vector3 startMagnet, float distanceBetweenPoints, float approximationDetail, Transform magnetPoints, bool generatePoint, Vector3 endMagnetPosition)
        {
            UpdateEndPoint(magnetPoints, endMagnetPosition, false);

            end = CalcEndPoint();

            var path = CalcPath(start, startMagnet, endMagnet.position, end, approximationDetail);

            if (generatePoint)
            {
                UpdatePoints(path, distanceBetweenPoints);
            }
            else
            {
                DestroyPoints();
            }

            DebugDrawPath(path);
            DebugDrawPoint(endMagnet.position, Color.cyan, 1.5f);
        }

        /// <summary>
        /// Each step intersects a circle of radius distanceBetweenPoints around the last placed
        /// point with segment i to i+1. With no intersection the walk moves to the next segment;
        /// otherwise the next point goes at resulta. Existing children are reused by index and
        /// extra ones are removed at the end.
        /// </summary>
        private void UpdatePoints(List<Vector3> path, float distanceBetweenPoints)
        {
            int childIndex = 0;
            UpdatePoint(path[0], childIndex++);

            for (int i = 0; i < path.Count - 1;)
            {
                var prevPoint = pathFrom.transform.GetChild(childIndex - 1).position;

                Vector3 resulta, resultb;

                int result = FindLineCircleIntersections(prevPoint, distanceBetweenPoints, path[i], path[i + 1], out resulta, out resultb);

                if (result == 0)
                {
                    i++;
                }

                if (result == 1)
                {
                    UpdatePoint(resulta, childIndex++);
                }

                if (result == 2)
                {
                    UpdatePoint(resulta, childIndex++);
                }
            }

            while (childIndex < pathFrom.transform.childCount)
            {
                // DestroyImmediate lowers childCount at once, so the same index is deleted until
                // the count reaches childIndex.
                DestroyImmediate(pathFrom.transform.GetChild(childIndex).gameObject);
            }
        }

        private GameObject CreatePoint(Transform parent, Vector3 position)
        {
            var gameObject = Instantiate(pointObject, position, Quaternion.identity);
            gameObject.transform.SetParent(parent);
            gameObject.transform.localScale = Vector3.one;
            return gameObject;
        }

        private void UpdatePoint(Vector3 position, int childIndex)
        {
            if (childIndex < pathFrom.transform.childCount)
            {
                pathFrom.transform.GetChild(childIndex).position = position;
            }
            else
            {
                CreatePoint(pathFrom.transform, position);
            }
        }

        /// <summary>
        /// approximationDetail is a float, so the division is floating point and t runs from 0 to 1
        /// inclusive.
        /// </summary>
        protected List<Vector3> CalcPath(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float approximationDetail)
        {
            List<Vector3> path = new List<Vector3>();
            for (int i = 0; i <= approximationDetail - 1; i++)
            {
                path.Add(CalcPoint(i / (approximationDetail - 1), p0, p1, p2, p3));
            }
            return path;
        }

        /// <summary>
        /// Bernstein form (1-t)^3·p0 + 3(1-t)^2·t·p1 + 3(1-t)·t^2·p2 + t^3·p3; at t = 0.5 the
        /// weights are 0.125, 0.375, 0.375 and 0.125.
        /// </summary>
        private Vector3 CalcPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            float cx = 1 - t;
            float tt = t * t;
            float cxcx = cx * cx;
            float cxcxcx = cxcx * cx;

            float ttt = tt * t;

            Vector3 result = cxcxcx * p0;
            result += 3 * cxcx * t * p1;
            result += 3 * cx * tt * p2;
            result += ttt * p3;

            return result;
        }

        /// <summary>
        /// Goes target.magnet further along the direction from the target's start point to this end
        /// point.
        /// </summary>
        public Vector3 CalcEndMagnetPoint()
        {
            var end = CalcEndPoint();
            return end + (end - target.CalcStartPoint()).normalized * target.magnet;
        }

        /// <summary>
        /// This is the point on the target's circle that faces this path's parent.
        /// </summary>
        public Vector3 CalcEndPoint()
        {
            return target.transform.position + target.centerOffset + (parent.position - target.transform.position).normalized * target.circleSize;
        }

        private void DestroyPoints()
        {
            while (pathFrom.transform.childCount > 0)
            {
                DestroyImmediate(pathFrom.transform.GetChild(0).gameObject);
            }
        }

        /// <summary>
        /// pathFrom is set to null so that a later RefreshData creates a new one.
        /// </summary>
        public void Destroy()
        {
            DestroyPoints();
            DestroyImmediate(pathFrom);
            pathFrom = null;
            if (endMagnet != null)
            {
                DestroyImmediate(endMagnet.gameObject);
            }
        }

        public static void DebugDrawPath(List<Vector3> path)
        {
            int i = 0;
            var last = Vector3.zero;
            foreach (var item in path)
            {
                if (i > 0)
                {
                    Debug.DrawLine(last, item, Color.red);
                }
                last = item;
                i++;
            }
        }

        public static void DebugDrawPoint(Vector3 point, Color color, float size)
        {
            Debug.DrawLine(point - new Vector3(size / 2, 0, 0), point + new Vector3(size / 2, 0, 0), color);
            Debug.DrawLine(point - new Vector3(0, size / 2, 0), point + new Vector3(0, size / 2, 0), color);
        }
    }
}
