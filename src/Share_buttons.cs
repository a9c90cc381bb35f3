/*
 * Shows a saved screenshot and shares it through Android intents. Start takes the click sound from
 * the Reclama object and, if the file at Initializer.fileName exists, displays it in the
 * ScreenShot image. Each share button calls Share with an app package, or with an empty string to
 * leave the target unset. Share builds an ACTION_SEND intent with the localized text_share text
 * and a JPEG stream pointing at the screenshot file, then starts it from Unity's current activity.
 * Escape and Back return to Game_Screen through the ADS component's ShowBack.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using Firebase.Analytics;
using System.Diagnostics;

public class Share_buttons : MonoBehaviour
{
    private AudioSource click;

    // Use this for initialization
    void Start()
    {
        click = GameObject.Find("Reclama").GetComponent<AudioSource>();
        loadScreen();
    }

    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
    }

    public void OnBack()
    {
        click.Play();
        FirebaseAnalytics.LogEvent("btn_back(Share_Screen)");
        GameObject.Find("Reclama").GetComponent<ADS>().ShowBack("Game_Screen");
    }

    public void share_choice()
    {
        // An empty package skips setPackage, leaving the choice of app to Android.
        Share(string.Empty);
    }

    public void inst_choice()
    {
        Share("com.instagram.android");
    }

    public void vk_choice()
    {
        Share("com.vkontakte.android");
    }

    public void fb_choice()
    {
        Share("com.facebook.android");
    }

    private void Share(string package)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), Localizator.GetTextValue("text_share"));
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + Initializer.fileName);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
        // Restrict the intent to one app only when a package was named.
        if (package != string.Empty)
            intentObject.Call<AndroidJavaObject>("setPackage", package);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    private void loadScreen()
    {
        // If the file is missing, the image keeps whatever sprite it already had.
        if (File.Exists(Initializer.fileName))
        {
            UnityEngine.Debug.Log("3201 - Создание картинки на Эдит2");
            byte[] fileData = File.ReadAllBytes(Initializer.fileName);
            // LoadImage replaces the 2x2 size with the decoded image's dimensions.
            Texture2D SpriteTexture = new Texture2D(2, 2);
            SpriteTexture.LoadImage(fileData);
            // A normalized pivot of (1,1) puts the sprite's pivot at its top-right corner.
            GameObject.Find("ScreenShot").GetComponent<Image>().sprite = Sprite.Create(SpriteTexture,
                        new Rect(0, 0, SpriteTexture.width, SpriteTexture.height), new Vector2(1f, 1f));
        }
    }
}
