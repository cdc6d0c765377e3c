/*
 * Shares a score screenshot from a panel. Each public action builds a Texture2D from the current
 * score through Collector, destroys the texture right after use and hides the panel. The
 * Instagram, Twitter and generic actions pass the texture to an Android share intent, while the
 * Facebook action only advances a post counter that can unlock achievements. Start subscribes to
 * the gallery-save event, and the handler unsubscribes itself on its first result.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharingService : MonoBehaviour
{
    private Texture2D texture;

    private string posting_message_success = "Post Success!";
    private string posting_message_fail = "Post Failed :(";

    private string sending_mail_success = "Mail Sent";
    private string sending_mail_fail = "Mail Failed :(";

    private void Awake()
    {
    }

    private void Start()
    {
        // OnImageSaved removes this subscription after the first callback, so later saves are not
        // logged unless Start runs again.
        AndroidCamera.instance.OnImageSaved += OnImageSaved;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Post_Screen_To_Instagram()
    {
        Texture2D socialScreenshot = Collector.ImageGeneratorComponent.GenerateImage(Collector.GameplayComponent.score);
        Debug.Log("Android: Posting to Instagram");
        AndroidSocialGate.StartShareIntent("Share", "This is my text to share", socialScreenshot, "insta");
        Destroy(socialScreenshot);
        Close();
    }

    public void Post_Screen_To_Facebook()
    {
        Texture2D socialScreenshot = Collector.ImageGeneratorComponent.GenerateImage(Collector.GameplayComponent.score);
        Destroy(socialScreenshot);
        Achievement_Checking();
        Close();
    }

    public void Post_Screen_To_Twitter()
    {
        Texture2D socialScreenshot = Collector.ImageGeneratorComponent.GenerateImage(Collector.GameplayComponent.score);
        Debug.Log("Android: Posting to Twitter");
        AndroidSocialGate.StartShareIntent("Share", "This is my text to share", socialScreenshot, "twi");
        Destroy(socialScreenshot);
        Close();
    }

    public void Share_Media()
    {
        Texture2D socialScreenshot = Collector.ImageGeneratorComponent.GenerateImage(Collector.GameplayComponent.score);
        Debug.Log("Android: Sharing media");
        AndroidSocialGate.StartShareIntent("Snapshot", "Sharing image", socialScreenshot, string.Empty);
        Destroy(socialScreenshot);
        Close();
    }

    private void OnImageSaved(GallerySaveResult result)
    {
        // Unsubscribing first keeps this handler from running more than once per subscription.
        AndroidCamera.instance.OnImageSaved -= OnImageSaved;
        if (result.IsSucceeded)
        {
            Debug.Log("Image saved to gallery \nPath: " + result.imagePath);
        }
        else
        {
            Debug.Log("Image save to gallery failed");
        }
    }

    /// <summary>
    /// Increments the Facebook post count and fires an achievement only when the new count equals 1
    /// or 10; the second through ninth posts match no case, and so does every post after the tenth.
    /// </summary>
    private void Achievement_Checking()
    {
        Collector.GameComponent.gameData.countOfFacebookPosts++;
        switch (Collector.GameComponent.gameData.countOfFacebookPosts)
        {
            case 1:
                Collector.GameServiceComponent.Achievement_Special_Publisher();
                break;
            case 10:
                Collector.GameServiceComponent.Achievement_Special_MilitaryReporter();
                break;
        }
    }
}
