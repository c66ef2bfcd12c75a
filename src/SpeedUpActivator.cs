/*
 * Enables the speed-up skill for its first use. Setup marks the skill available, grants
 * firstTimeCount charges and refreshes its UI, using the SkillSpeedUp that Awake found.
 */
using UnityEngine;

public class SpeedUpActivator : MonoBehaviour
{ 
    SkillSpeedUp speedUp;
    public int firstTimeCount = 3;

    void Awake()
    {
        speedUp = FindObjectOfType<SkillSpeedUp>();

        if (speedUp == null)
        {
            gameObject.LogError("speedUp is null");
        }
    }

    public void Setup()
    {
        SkillSpeedUp.SetAvailable(true);
        speedUp.Count = firstTimeCount;
        speedUp.UpdateUI();
    }
}
