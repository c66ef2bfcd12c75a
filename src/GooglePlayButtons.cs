/*
 * Shows a sign-in prompt while the game service is disconnected and swaps it for the
 * activeWhenAuthorized objects once connected. The time of the last sign-in request is kept in
 * PlayerPrefs under key, in minutes, so automatic requests on wake are spaced at least
 * connectRequestDelay minutes apart.
 */
using UnityEngine;

public class GooglePlayButtons : MonoBehaviour
{
    public string key;
    public GameObject[] activeWhenAuthorized;
    public float connectRequestDelay = 30 * 60;
    public bool autoConnect = true;


    void Awake()
    {
        // Subscribed in Awake rather than OnEnable so that Refresh still runs while this object is
        // hidden and can show it again after a disconnect.
        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnectionUpdate;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerConnectionUpdate;
        Refresh();

        if (autoConnect && IsNeedToAskReconnection())
        {
            GooglePlayAuthorize();
        }
    }

    void OnDestroy()
    {
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnectionUpdate;
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerConnectionUpdate;
    }


    private bool IsNeedToAskReconnection()
    {
        int lastConnectionRequestGap = PlayerPrefs.GetInt(key, 0);
        // A stored 0 means the player was never asked. Otherwise, for example, a stored 1000 with
        // a delay of 1800 asks again only after minute 2800.
        return lastConnectionRequestGap == 0 ||
                (lastConnectionRequestGap + connectRequestDelay < GetTime());
    }

    /// <summary>
    /// Returns minutes from epoch start
    /// </summary>
    /// <returns></returns>
    private int GetTime()
    {
        System.DateTime epochStart = new System.DateTime(1970, 1, 1);
        return (int)(System.DateTime.Now - epochStart).TotalMinutes;
    }

    public void GooglePlayAuthorize()
    {
        UM_GameServiceManager.Instance.Connect();
        PlayerPrefs.SetInt(key, GetTime());
    }

    private void OnPlayerConnectionUpdate()
    {
        Refresh();
    }

    void Refresh()
    {
        bool isConnected = UM_GameServiceManager.Instance.IsConnected;
        foreach (var obj in activeWhenAuthorized){
            obj.SetActive(isConnected);
        }
        gameObject.SetActive(!isConnected);
    }
}
