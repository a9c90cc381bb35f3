using UnityEngine;

/// <summary>
/// Shows a short Android toast; Android takes toasts on the activity's UI thread only.
/// </summary>
public class ToastMessageScript : MonoBehaviour
{
    public void showToastOnUiThread(string toastString)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
            AndroidJavaObject toast = toastClass.CallStatic<AndroidJavaObject>("makeText", currentActivity, toastString, toastClass.GetStatic<int>("LENGTH_SHORT"));
            toast.Call("show");
        }));
    }
}
