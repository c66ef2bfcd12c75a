/*
 * Carries boost counts between scenes. On Start each instance destroys every other one, and
 * DontDestroyOnLoad keeps it alive across loads.
 */
using UnityEngine;

public class MenuDataTransfer : MonoBehaviour
{
    public int SlowmotionCount;
    public int SpeedUpCount;

    void Start()
    {
        MenuDataTransfer[] transfers = FindObjectsOfType<MenuDataTransfer>();
        foreach (MenuDataTransfer t in transfers)
        {
            if (t != this)
            {
                Destroy(t.gameObject);
            }
        }
    }

    public void DontDestroyOnLoad()
    {
        // Unity keeps only root objects across loads, so the parent is removed first.
        transform.SetParent(null);
        DontDestroyOnLoad(gameObject);
    }
}
