using UnityEngine;

/// <summary>
/// Calls a method of the phone's activity by name.
/// </summary>
public class CallAndroid
{
    public void CallingAndroid(string method)
    {
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call(method);
    }
}
