/*
 * Maps a keyboard key to the onUp event of an AdvancedButton and of a TouchKitButton on the same
 * object, each only if present, on the frame the key is released.
 */
using UnityEngine;

public class OnKeyUp : MonoBehaviour
{
    public KeyCode key;

    AdvancedButton button;
    TouchKitButton touchKitButton;

    void Start()
    {
        button = GetComponent<AdvancedButton>();
        // Components are looked up once in Start, so ones added later are not seen.
        touchKitButton = GetComponent<TouchKitButton>();
    }
    
    void Update()
    {
        if (Input.GetKeyUp(key))
        {
            if (button != null && button.onUp != null)
            {
                button.onUp.Invoke();
            }
            
            if (touchKitButton != null && touchKitButton.onUp != null)
            {
                touchKitButton.onUp.Invoke();
            }
        }
    }
}
