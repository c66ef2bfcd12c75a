/*
 * Describes one trophy condition, a kind plus a threshold, and checks it against a level's saved
 * progress. Progress is attached through ProvideProgress and is not serialized, so a deserialized
 * trophy needs progress before the parameterless Catched can succeed.
 */
using System.ComponentModel;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class TrophyData
{
    [System.Serializable]
    public enum Type
    {
        /// <summary>
        /// These description strings become the suffix of analytics keys such as "Trophy:Time".
        /// </summary>
        [Description("Time")]
        Time = 0,
        [Description("DontDie")]
        DontDie = 1,
        [Description("Souls")]
        Souls = 2,
    }

    public static class TypeExtensions
    {
        // Returns the Description attribute of the value, or an empty string if none is defined
        public static string ToDescriptionString(Type val)
		{
			DescriptionAttribute[] attributes = (DescriptionAttribute[])val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
			return attributes.Length > 0 ? attributes[0].Description : string.Empty;
		}
	}
    
    public Type type;

    /// <summary>
    /// For Time this is the highest allowed rounded best time. For DontDie it is the highest
    /// allowed death count. Souls ignores it.
    /// </summary>
    public float value;

	[System.NonSerialized]
    Progress progress;

	public void ProvideProgress(Progress progress)
    {
        this.progress = progress;
    }

	public bool Catched()
    {
        if (progress != null)
        {
            return Catched(progress);
        }
        else
        {
            // When no progress is attached, an error is logged and the trophy counts as not
            // earned.
            string error = "No Progress had existing in TrophyData when had called to Catched function";
            Debug.LogError(error);
        }
        return false;
    }

	public bool Catched(Progress progress)
    {
        // Only a completed level can earn a trophy.
        if(progress.Done())
        {
            switch (type)
            {
                case TrophyData.Type.Time:
                    // For example, a bestTime of 59.6 rounds to 60, so it fails against a value of
                    // 59 and passes against 60.
                    return Mathf.RoundToInt(progress.bestTime) <= value;
                case TrophyData.Type.DontDie:
                    return progress.bestCountOfDeath <= value;
                case TrophyData.Type.Souls:
                    // Every light must be collected and at least one must exist, so a level with
                    // zero lights never earns this trophy.
                    return progress.totalCountOfCachedLights >= progress.totalCountOfLights && progress.totalCountOfCachedLights > 0;
            }
        }

        return false;
    }
}
