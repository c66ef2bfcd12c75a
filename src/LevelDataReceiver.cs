/*
 * At scene start this looks for a LevelDataTransfer left by the previous scene and, if one exists,
 * fires onData and finds the object named after the level under chaptersRoots. For each chapter
 * the level belongs to, it activates that chapter, moves the chapter's target and the camera rails
 * to the level's x, and plays the chapter's path tween backwards. The transfer object is destroyed
 * along with this component, so its data is used only once.
 */
using UnityEngine;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using HeavyDutyInspector;

public class LevelDataReceiver : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent onData;
    public CameraRails cameraRails;

    public GameObject chapter1;
    public GameObject chapter2;
    public GameObject chapter3;
    public GameObject targetChapter1;
    public GameObject targetChapter2;
    public GameObject targetChapter3;

    [ReorderableArray]
    public Transform[] chaptersRoots;

    public DOTweenPath chapter1Path;
    public DOTweenPath chapter2Path;
    public DOTweenPath chapter3Path;

    LevelDataTransfer data;

    void Awake()
    {
        // Finds the object that LevelDataTransfer.Save kept alive with DontDestroyOnLoad.
        data = GameObject.FindObjectOfType<LevelDataTransfer>();

        if (data != null)
        {
            if (onData != null)
            {
                onData.Invoke();
            }

            // Returns null when nothing under chaptersRoots is named after the level, and the
            // chapter branches below then read its position.
            var levelTransform = FindLevel(data.levelName);

            // The three chapter checks are separate ifs, so a level matching several chapters runs
            // each matching block in order.
            if (ChapterUtils.IsLevelFromChapter(data.levelName, LeaderboardId.Chapter1))
            {
                chapter1.SetActive(true);
                cameraRails.SetChapter1();
                // The offset is taken before the target moves, so it holds the x distance of the
                // shift; y and z stay unchanged for the target and the camera rails.
                targetChapter1.GetComponent<TouchKitMover>().AdditionalOffset = new Vector3(levelTransform.position.x - targetChapter1.transform.position.x, 0, 0);
                targetChapter1.transform.position = new Vector3(levelTransform.position.x, targetChapter1.transform.position.y, targetChapter1.transform.position.z);
                cameraRails.transform.position = new Vector3(levelTransform.position.x, cameraRails.transform.position.y, cameraRails.transform.position.z);
                chapter1Path.DOPlayBackwards();
            }

            if (ChapterUtils.IsLevelFromChapter(data.levelName, LeaderboardId.Chapter2))
            {
                chapter2.SetActive(true);
                cameraRails.SetChapter2();
                targetChapter2.GetComponent<TouchKitMover>().AdditionalOffset = new Vector3(levelTransform.position.x - targetChapter2.transform.position.x, 0, 0);
                targetChapter2.transform.position = new Vector3(levelTransform.position.x, targetChapter2.transform.position.y, targetChapter2.transform.position.z);
                cameraRails.transform.position = new Vector3(levelTransform.position.x, cameraRails.transform.position.y, cameraRails.transform.position.z);
                chapter2Path.DOPlayBackwards();
            }

            if (ChapterUtils.IsLevelFromChapter(data.levelName, LeaderboardId.Chapter3))
            {
                chapter3.SetActive(true);
                cameraRails.SetChapter3();
                targetChapter3.GetComponent<TouchKitMover>().AdditionalOffset = new Vector3(levelTransform.position.x - targetChapter3.transform.position.x, 0, 0);
                targetChapter3.transform.position = new Vector3(levelTransform.position.x, targetChapter3.transform.position.y, targetChapter3.transform.position.z);
                cameraRails.transform.position = new Vector3(levelTransform.position.x, cameraRails.transform.position.y, cameraRails.transform.position.z);
                chapter3Path.DOPlayBackwards();
            }

            // Set after the targets were moved, so the camera centers on their new positions.
            ProCamera2D.Instance.CenterTargetOnStart = true;
        }
    }

    /// <summary>
    /// Looks at everything under each root, inactive objects too, and returns the first name match.
    /// </summary>
    private Transform FindLevel(string levelName)
    {
        foreach (var root in chaptersRoots)
        {
            foreach (Transform item in root.GetComponentsInChildren<Transform>(true))
            {
                if (item.gameObject.name == levelName)
                {
                    return item;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Destroys the transfer so a later scene does not find stale level data.
    /// </summary>
    void OnDestroy()
    {
        if (data != null)
        {
            data.Destroy();
        }
    }
}
