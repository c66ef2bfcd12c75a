/*
 * Carries a level's name across scene loads: Save records the name and makes the object
 * persistent, and Destroy removes it.
 */
using UnityEngine;

public class LevelDataTransfer : MonoBehaviour
{
    public string levelName;

    public bool Completed
    {
        get;
        set;
    }

    void Start()
    {
        levelName = Application.loadedLevelName;
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void Save()
    {
        levelName = Application.loadedLevelName;

        transform.SetParent(null);
        DontDestroyOnLoad(gameObject);
    }
}
