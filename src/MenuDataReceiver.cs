/*
 * Looks up a MenuDataTransfer on Awake, exposes it as MenuData, and fires onDateReceived only if
 * one was found.
 */
using UnityEngine;

public class MenuDataReceiver : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent onDateReceived;
    
    public MenuDataTransfer MenuData { get; private set; }

    private void Awake()
    {
        MenuData = FindObjectOfType<MenuDataTransfer>();

        if (MenuData != null && onDateReceived != null)
        {
            onDateReceived.Invoke();
        }
    }
}
