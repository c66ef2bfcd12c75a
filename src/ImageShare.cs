/*
 * Shares a screenshot of the current frame with a localized caption and a message that carries the
 * score text and the level name. Share starts a coroutine that captures the screen, builds the
 * text and sends it through the generic share sheet, Twitter or a Facebook link share, depending
 * on type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ImageShare : MonoBehaviour
{
    public enum Type {Any, Facebook, Twitter}
    public Type type;
    public UnityEngine.UI.Text score;

    private const string CAPTION_KEY = "SHARE_LEVEL_SCORE_CAPTION";
    private const string MESSAGE_KEY = "SHARE_LEVEL_SCORE_MESSAGE";
    private const string LINK = "http://www.studio.example";

    private static List<string> FB_READ_PERMISSIONS = new List<string> { "public_profile", "email", "user_friends" };
    private static List<string> FB_WRITE_PERMISSIONS = new List<string> { "publish_actions" };

    public void Share()
    {
        StartCoroutine(AsyncTask());
    }

    private IEnumerator AsyncTask()
    {
        // grab a screenshot
        yield return new WaitForEndOfFrame();
        // Pixels are read only after waiting for the end of the frame, so the frame is fully
        // rendered. Apply then commits the copied pixels to the texture.
        Texture2D cameraImage = new Texture2D(Screen.width, Screen.height);
        cameraImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        cameraImage.Apply();

        string caption = SmartLocalization.LanguageManager.Instance.GetTextValue(CAPTION_KEY);

        // setup the message
        string message = SmartLocalization.LanguageManager.Instance.GetTextValue(MESSAGE_KEY);

        // The message template takes the score, the quoted level name and the link as arguments 0
        // to 2. The Facebook text gets an empty link because ShareLink receives the link as its
        // own argument.
        string facebookMessage = string.Format(message, score.text, "'" + Application.loadedLevelName + "'", string.Empty);
        message = string.Format(message, score.text, "'" + Application.loadedLevelName + "'", LINK);

        if (type == Type.Any)
        {
            UM_ShareUtility.ShareMedia(caption, message, cameraImage);
        }
        if (type == Type.Twitter)
        {
            UM_ShareUtility.TwitterShare(message, cameraImage);
        }
        if (type == Type.Facebook)
        {
            Facebook.Unity.FB.ShareLink(
                new System.Uri(LINK),
                caption,
                facebookMessage,
                new System.Uri("http://www.studio.example/assets/images/logo.jpg"),
                null);
        }
        yield return 0;
    }
}
