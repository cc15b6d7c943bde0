/*
 * Creates a screenshots folder beside the data folder, captures the screen into it, and opens the
 * tweet page in the browser. The serialized text, link and hashtags are added as query parameters.
 */
using UnityEngine;

public class TweetManager : MonoBehaviour
{
    [SerializeField] string text = "";
    [SerializeField] string linkUrl = "";
	[SerializeField] string hashtags = "STELΓARIUM";

    public void Tweet()
    {
        string path = Application.dataPath + "/../screenshots/screenshot.png";
        System.IO.Directory.CreateDirectory(Application.dataPath + "/../screenshots");
        ScreenCapture.CaptureScreenshot("screenshots/screenshot.png");
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + text + "&url=" + linkUrl + "&hashtags=" + hashtags);
    }
}
