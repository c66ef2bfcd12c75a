/*
 * Builds a terrain strip that follows a center Curve at a sideways height that drifts at random,
 * then covers the strip with randomly picked terrain prefabs and a black fill. InitFirstPoints
 * lays a short lead-in, and after that each growth of center adds a point offset along the
 * perpendicular of its direction. GenerateFull places prefabs one after another along the path,
 * stretching each between the points at its start and end fractions of the full length, and passes
 * each pair to the BlackBackgroundGenerator until CanContinue fails. Disabling clears everything
 * and unsubscribes from center.
 */
using HeavyDutyInspector;
using System;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using UnityEngine;

public class TerrainCurve : Curve
{
    public const int PRE_TERRAINS_COUNT = 2;

    public Curve center;
    public bool reverse;

    GameObject[] terrains;

    [Header("Black Background")]
    public float blackBackgroundHeight;
    public Material blackMaterial;

    [Header("Height")]
    public float minHeight = 5f;
    public float maxHeight = 15f;
    public float heightStepMaxDiff = 0.5f;

    [Header("Terrain")]
    public float xScaleK = 1f;

    float fullTerrainLength;
    // The lead-in's step length, picked in InitFirstPoints and read again by GetFirstPoint.
    float iterationLength;

    /// <summary>
    /// One height is stored per Grow, and the last one seeds the next random step.
    /// </summary>
    LinkedList<float> height = new LinkedList<float>();
    LinkedList<TerrainEntity> terrainsCreated = new LinkedList<TerrainEntity>();

    /// <summary>
    /// Turns a direction 90 degrees about z to its left normal in the XY plane: (1, 0, 0) becomes
    /// (0, 1, 0).
    /// </summary>
    protected Quaternion perpendicular = Quaternion.Euler(new Vector3(0, 0, 90));

    LinkedList<Vector2> begins = new LinkedList<Vector2>();
    LinkedList<Vector2> ends = new LinkedList<Vector2>();

    BlackBackgroundGenerator blackBackgroundGenerator;

    GameObject terrainDummy;

    private void Awake()
    {
        blackBackgroundGenerator = new GameObject("BlackBackgroundGnerator").AddComponent<BlackBackgroundGenerator>();
        blackBackgroundGenerator.transform.position += new Vector3(0, 0, -0.5f);
        blackBackgroundGenerator.transform.parent = transform;
    }

    /// <summary>
    /// Clear runs before base.OnEnable; OnDisable removes the handler added here, so enable/disable
    /// pairs do not subscribe twice.
    /// </summary>
    protected override void OnEnable()
    {
        Clear();
        base.OnEnable();

        if (center != null)
        {
            center.onGrowth += OnGrowth;
        }

        terrainDummy = new GameObject("Terrain Dummy");
        terrainDummy.transform.parent = transform;
    }

    private void Clear()
    {
        fullTerrainLength = 0;

        height.Clear();
        begins.Clear();
        ends.Clear();
        foreach (var terrainEntity in terrainsCreated)
        {
            Destroy(terrainEntity.terrain);
        }
        terrainsCreated.Clear();
    }


    public void Init(Curve center, GameObject[] terrains, float minHeight, float maxHeight, float heightStepMaxDiff, float minIterationLength, float maxIterationLength, float degree)
    {
        this.center = center;
        this.terrains = terrains;
        this.minHeight = minHeight;
        this.maxHeight = maxHeight;
        this.heightStepMaxDiff = heightStepMaxDiff;

        // blackBackgroundGenerator is created in Awake, so Init must come after it.
        blackBackgroundGenerator.blackMaterial = blackMaterial;

        base.Init(minIterationLength, maxIterationLength, degree);
    }

    /// <summary>
    /// Two zero-height points give GenerateNextHeight a last value of 0. Example: iterationLength 4
    /// along +x starts at (-8, 0, 0) and adds points at x = -4 and x = 0, each offset sideways by
    /// its random height.
    /// </summary>
    protected override void InitFirstPoints()
    {
        iterationLength = GenerateIterationLength();
        var startPoint = GetFirstPoint();

        Grow(startPoint, transform.right, 0, 0);
        Grow(startPoint, transform.right, 0, 0);

        for (int i = 0; i < PRE_TERRAINS_COUNT; i++)
        {
            Grow(startPoint + transform.right * iterationLength * (i + 1), transform.right, iterationLength, GenerateNextHeight());
        }
    }

    public Vector3 GetFirstPoint()
    {
        // Starts two lead-in iteration lengths behind the origin, so the pre-terrain points end at
        // zero; the length is the one InitFirstPoints picked and steps by.
        return Vector3.zero - transform.right * iterationLength * 2;
    }

    void OnGrowth(Vector3 point, Vector3 dir, float length)
    {
        Grow(point, dir, length, GenerateNextHeight());
    }

    public void Grow(Vector3 point, Vector3 dir, float length, float height)
    {
        this.height.AddLast(height);

        Vector3 side = perpendicular * dir;

        Vector3 heightPoint = point + side * height;
        AddLast(heightPoint, length);
    }

    public void GenerateFull()
    {
        // The path is copied once, so every terrain in the loop reads the same snapshot.
        var pathPoints = new Vector3[path.Count];
        path.CopyTo(pathPoints, 0);
        do
        {
            var entityBeginEnd = GenerateTerrain(pathPoints);

            blackBackgroundGenerator.reverse = reverse;
            blackBackgroundGenerator.height = blackBackgroundHeight;
            blackBackgroundGenerator.Generate(entityBeginEnd);
        }
        while (CanContinue());
    }

    public bool CanContinue()
    {
        // Example: fullLength 100, fullTerrainLength 92 and maxIterationLength 10 leave 8, so
        // generation stops.
        return fullLength - fullTerrainLength > maxIterationLength && path.Count > 3;
    }

    private Vector2[] GenerateTerrain(Vector3[] path)
    {
        GameObject prefab = terrains[Random.Range(0, terrains.Length)];
        var terrain = Instantiate(prefab, Vector3.zero, Quaternion.identity);

        EdgeCollider2D collider = terrain.GetComponentInChildren<EdgeCollider2D>();

        var begin = collider.points[0];
        // EdgeCollider2D.edgeCount is one less than the point count, so this is the last collider
        // point.
        var end = collider.points[collider.edgeCount];

        float terrainLength = Vector2.Distance(begin, end) * collider.transform.lossyScale.x;

        // With fullLength 100, 30 already covered and a prefab 20 long, the terrain spans
        // fractions 0.3 to 0.5.
        var abegin = (fullLength == 0) ? 0 : fullTerrainLength / fullLength;
        var aend = (fullTerrainLength + terrainLength) / fullLength;

        Vector3 beginPoint = ApplyTransform(transform, Interp(path, abegin));
        Vector3 endPoint = ApplyTransform(transform, Interp(path, aend));

        begins.AddLast(beginPoint);
        ends.AddLast(endPoint);

        ApplyTerrainTransform(terrain, beginPoint, endPoint, terrainLength, collider, xScaleK);

        terrainsCreated.AddLast(new TerrainEntity(terrain));

        fullTerrainLength += terrainLength;

        return new Vector2[] { beginPoint, endPoint };
    }

    void Update()
    {
        foreach (var beginPoint in begins)
        {
            DrawUtils.DrawPlus(beginPoint, Color.yellow, 2f);
        }

        foreach (var endPoint in ends)
        {
            DrawUtils.DrawPlus(endPoint, Color.cyan, 1f);
        }
    }

    /// <summary>
    /// The terrain sits under a new pivot at its first collider point (its last when reverse). The
    /// pivot turns +x along begin to end (end to begin when reverse) and scales x by chord over
    /// terrainLength times xScaleK, e.g. 18 / 20 = 0.9. The pivot then goes under terrainDummy,
    /// which OnDisable destroys.
    /// </summary>
    private void ApplyTerrainTransform(GameObject terrain, Vector3 begin, Vector3 end, float terrainLength, EdgeCollider2D collider, float xScaleK)
    {
        terrain.transform.position = Vector3.zero;

        var p = collider.points[reverse ? collider.edgeCount : 0];

        var startTerrainPoint = new Vector3(p.x, p.y) * collider.transform.lossyScale.x;

        var dummy = new GameObject("terrain dummy");
        terrain.transform.parent = dummy.transform;
        terrain.transform.position = -startTerrainPoint;

        dummy.transform.rotation = Quaternion.FromToRotation(Vector3.right, reverse ? (begin - end).normalized : (end - begin).normalized);
        dummy.transform.position = begin;

        var localScale = dummy.transform.localScale;
        float scaleK = Vector2.Distance(begin, end) / terrainLength;
        localScale.x *= scaleK * xScaleK;

        dummy.transform.localScale = localScale;

        dummy.transform.parent = terrainDummy.transform;
    }

    /// <summary>
    /// Draws within heightStepMaxDiff of the last height and passes the result to
    /// GeneratorUtils.Range with minHeight and maxHeight; at least one stored height is needed.
    /// </summary>
    private float GenerateNextHeight()
    {
        return GeneratorUtils.Range(minHeight, maxHeight, Random.Range(height.Last.Value - heightStepMaxDiff, height.Last.Value + heightStepMaxDiff));
    }

    protected override void OnDisable()
    {
        Clear();

        if (center != null)
        {
            center.onGrowth -= OnGrowth;
        }

        Destroy(terrainDummy);
    }

    private void OnDestroy()
    {
        // The black generator made in Awake goes with the curve (SceneGenerator.OnDisable destroys
        // the curves), so the old cave's black fill does not stay beside the next one.
        Destroy(blackBackgroundGenerator.gameObject);
    }

    /// <summary>
    /// Needs at least one Grow, since Last is null on an empty list.
    /// </summary>
    public float GetLastHeight()
    {
        return height.Last.Value;
    }
}

/// <summary>
/// Wraps one instantiated terrain so Clear can destroy it.
/// </summary>
public class TerrainEntity
{
    public GameObject terrain;

    public TerrainEntity(GameObject terrain)
    {
        this.terrain = terrain;
    }
}
