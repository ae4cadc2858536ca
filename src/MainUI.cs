/*
 * Main menu screen. On Start it loads gold, diamonds and both potion counts from PlayerPrefs into
 * DataManager, and a missing key reads as 0. Each frame it shows gold and diamonds from
 * DataManager, so shop purchases appear at once. The button handlers play the button sound, then
 * either open the shop or settings overlay or fade to Login, Level1 or Level2 through
 * SceneFadeInOut, and call CallingAndroid with "JniInit".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainUI : MonoBehaviour
{
    public Text gold;
    public Text dimond;

    public GameObject shopUi;
    public GameObject settingUi;

    void Start()
    {
        // Overwrites DataManager's initial 1000 gold with the stored value, so a first run with no
        // saved Gold shows 0.
        DataManager.goldNum = PlayerPrefs.GetInt("Gold");
        DataManager.dimandNum = PlayerPrefs.GetInt("Dimond");
        DataManager.smallDrugNum = PlayerPrefs.GetInt("SmallDrug");
        DataManager.bigDrugNum = PlayerPrefs.GetInt("BigDrug");
    }

    void Update()
    {
        gold.text = DataManager.goldNum.ToString();
        dimond.text = DataManager.dimandNum.ToString();
    }

    /// <summary>
    /// 设置面板打开
    /// </summary>
    public void SettingBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        settingUi.SetActive(true);
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    /// <summary>
    /// 返回登录按钮
    /// </summary>
    public void BackBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        SceneFadeInOut.DoChangeScene("Login");
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    /// <summary>
    /// 商店按钮
    /// </summary>
    public void ShopBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        shopUi.SetActive(true);
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }


    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public void Level1BtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        SceneFadeInOut.DoChangeScene("Level1");
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    public void Level2BtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        SceneFadeInOut.DoChangeScene("Level2");
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }
}
