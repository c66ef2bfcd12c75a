/*
 * Shows the connected game service player's name, or empty text when not connected. It refreshes
 * at Start and on every connection state change, and removes its handler in OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextPlayerNameShower : MonoBehaviour
{
    UnityEngine.UI.Text text;
    
    void Start()
    {
        text = GetComponent<UnityEngine.UI.Text>();
        Refresh();

        // Subscribed after the first Refresh, so only later changes trigger this handler.
        UM_GameServiceManager.OnConnectionStateChnaged += OnConnectionStateChnaged;
    }

    void OnDestroy()
    {
        UM_GameServiceManager.OnConnectionStateChnaged -= OnConnectionStateChnaged;
    }

	void OnConnectionStateChnaged (UM_ConnectionState state)
	{
        Refresh();
	}

    void Refresh()
    {
        if(UM_GameServiceManager.Instance.IsConnected)
        {
            text.text = UM_GameServiceManager.Instance.Player.Name;
        }
        else
        {
            text.text = string.Empty;
        }
    }
}
