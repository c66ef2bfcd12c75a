/*
 * Maps a keyboard key to the onDown event of an AdvancedButton and of a TouchKitButton on the same
 * object, each only if present, on the frame the key goes down.
 */
using UnityEngine;

public class OnKeyDown : MonoBehaviour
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
        if (Input.GetKeyDown(key))
        {
            if (button != null && button.onDown != null)
            {
                button.onDown.Invoke();
            }

            if (touchKitButton != null && touchKitButton.onDown != null)
            {
                touchKitButton.onDown.Invoke();
            }
        }
    }
}
