/*
 * Button handlers for the login screen. Start plays the button sound, fades to MainScene and calls
 * CallingAndroid, while exit plays the sound and calls CallingAndroid.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginUI : MonoBehaviour
{
    public Button startBtn;
    public Button exitBtn;

    public void StartBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        SceneFadeInOut.DoChangeScene("MainScene");
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    public void ExitBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
       Singleton<CallAndroid>.GetInstance.CallingAndroid("tuichu");
    }
}
