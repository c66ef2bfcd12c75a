using UnityEngine;

public partial class BezierCurve
{
    public partial class Path
    {
        /// <summary>
        /// Where the circle around center crosses the segment p1-p2: returns 0, 1 or 2, a being
        /// the crossing furthest along the segment. When that one lies past the segment's end
        /// nothing counts, so the caller always moves forward and leaves the segment.
        /// </summary>
        private static int FindLineCircleIntersections(Vector3 center, float radius, Vector3 p1, Vector3 p2, out Vector3 a, out Vector3 b)
        {
            a = b = Vector3.zero;

            Vector3 d = p2 - p1;
            Vector3 f = p1 - center;
            float A = Vector3.Dot(d, d);
            float B = 2 * Vector3.Dot(d, f);
            float C = Vector3.Dot(f, f) - radius * radius;
            float discriminant = B * B - 4 * A * C;

            if (A < ALMOST_EQUAL_CONST || discriminant < 0)
            {
                return 0;
            }

            float root = Mathf.Sqrt(discriminant);
            float tFar = (-B + root) / (2 * A);
            float tNear = (-B - root) / (2 * A);

            if (tFar < -ALMOST_EQUAL_CONST || tFar > 1 + ALMOST_EQUAL_CONST)
            {
                return 0;
            }

            a = p1 + d * tFar;
            b = p1 + d * tNear;

            if (tFar - tNear < ALMOST_EQUAL_CONST || tNear < -ALMOST_EQUAL_CONST)
            {
                return 1;
            }

            return 2;
        }
    }
}
