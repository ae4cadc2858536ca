/*
 * Drives the in-level HUD. Each frame it mirrors player HP and potion counts, and it turns
 * GameManager's wined and playerAlive flags into the win or death panel, resetting each flag so
 * that panel opens once. On Start it records the active scene in DataManager.curLevelScene and
 * opens the intro dialogue. Clicking through the dialogue ends in Wait, which grants a one-time
 * level reward tracked in PlayerPrefs and then hands control back. The other handlers open panels,
 * spend potions, and pause, replay, leave or revive, restoring Time.timeScale where needed.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuPanel : BasePanel
{
    private CanvasGroup canvasGroup;

    public Text small;
    public Text big;
    public Text hpText;
    public Image hpBar;

    public GameObject dialog;
    public GameObject winPanel;
    public GameObject pausePanel;
    public GameObject diePanel;

    public Text info;
    public GameObject reward;

    /// <summary>
    /// Index of the next dialogue line to show. Start consumes index 0, so the first click shows
    /// index 1.
    /// </summary>
    private int talkMark;

    private string sceneName;

    /// <summary>
    /// Lines are shown in order, one per dialogue click.
    /// </summary>
    string[] talks1 = { "哎呀,竟然有个人闯进来了!", "没想到你的勇气那么大.","既然来了,就送你个礼物吧!"};
    string[] talks2 = { "这里是世外仙境", "谁人胆敢闯进来?", "还敢拿我宝藏?","既然来了,就别走了!" };

    void Awake()
    {
    }

    void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        sceneName = SceneManager.GetActiveScene().name;
        //进入场景播放对话
        dialog.SetActive(true);
        DataManager.curLevelScene = sceneName;
        if (sceneName == "Level1")
        {
            // Shows the first line before any click. In other scenes the dialogue opens with
            // whatever text it already has.
            info.text = talks1[talkMark++];
        }

        if(sceneName == "Level2")
        {
            info.text = talks2[talkMark++];
        }
    }

    private void Update()
    {
        // HP is scaled against a fixed 1000, so hp 400 gives a fill of 0.4. The text shows the
        // truncated int, so 399.7 reads 399.
        float maxHp = 1000f;
        float hp = PlayerStatusManager.Instance.hp;
        hpText.text = ((int)hp).ToString();

        hpBar.fillAmount = hp / maxHp;

        small.text = DataManager.smallDrugNum.ToString();
        big.text = DataManager.bigDrugNum.ToString();

        // Clearing wined at once makes the win panel open once per win rather than every frame,
        // and player control is turned off with it.
        if (GameManager.Instance.wined)
        {
            GameManager.Instance.wined = false;
            GameManager.Instance.canControl = false;
            winPanel.SetActive(true);
        }

        // playerAlive is set back to true as soon as the death is seen, so the panel opens once
        // and ReviveBtnCllick only has to hide it.
        if (!GameManager.Instance.playerAlive)
        {
            GameManager.Instance.playerAlive = true;
            diePanel.SetActive(true);
        }

    }

    public override void OnPause()
    {
        canvasGroup.blocksRaycasts = false;
    }

    public override void OnResume()
    {
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// 背包按钮点击
    /// </summary>
    public void BagBtnClick()
    {
        UIManager.Instance.PushPanel(UIPanelType.Bag);
    }

    /// <summary>
    /// 状态面板按钮点击
    /// </summary>
    public void StatusBtnClick()
    {
        UIManager.Instance.PushPanel(UIPanelType.Status);
    }

    /// <summary>
    /// 英雄技能
    /// </summary>
    public void SkillBtnClick()
    {
        UIManager.Instance.PushPanel(UIPanelType.Skill);
    }


    public void DialogClick()
    {
        if (sceneName == "Level1")
        {
            // talkMark reaches the number of lines only after the last one has been shown. The
            // next click then closes the dialogue.
            if (talkMark >= talks1.Length)
            {
                dialog.SetActive(false);
                reward.SetActive(true);
                // The index picks both the PlayerPrefs key and the reward inside Wait: 1 for
                // Level1 and 2 for Level2.
                StartCoroutine(Wait(1));
            }
            else
            {
                info.text = talks1[talkMark++];
            }
        }

        if (sceneName == "Level2")
        {
            if(talkMark >= talks2.Length)
            {
                dialog.SetActive(false);
                reward.SetActive(true);
                StartCoroutine(Wait(2));
            }
            else
            {
                info.text = talks2[talkMark++];
            }
        }

    }

    IEnumerator Wait(int index)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset "Level1" or "Level2" means
        // the reward was never claimed. Writing 1 marks it claimed across sessions.
        if (PlayerPrefs.GetInt("Level" + index.ToString()) == 0)
        {
            PlayerPrefs.SetInt("Level" + index.ToString(), 1);
            if (index == 1)
            {
                // Sets the gold to 1000, held and stored, rather than adding to it.
                DataManager.goldNum = 1000;
                PlayerPrefs.SetInt("Gold", 1000);
            }
            if(index == 2)
            {
                DataManager.dimandNum = 100;
                PlayerPrefs.SetInt("Dimond", 100);
            }
            
        }
        else
        {
            Toast.Instance.ShowToast("你已经获得过奖励啦!");
        }
        
        // WaitForSeconds runs on scaled time, so the reward stays up for one second of game time.
        // Control then returns whether or not anything was granted.
        yield return new WaitForSeconds(1);
        reward.SetActive(false);
        GameManager.Instance.canControl = true;

    }

    public void SmallBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        // A potion is used only when the count is above zero. It adds 40 HP and shows 40 through
        // ShowDamage.
        if (DataManager.smallDrugNum > 0)
        {
            DataManager.smallDrugNum--;
            PlayerStatusManager.Instance.AddHp(40);
            GameManager.Instance.player.GetComponent<SworderController>().ShowDamage(40,2);     
        }
        else
        {
            DataManager.smallDrugNum = 0;
            Toast.Instance.ShowToast("小药水数量不足!");
        }

        // The count is saved whether or not a potion was used, so PlayerPrefs matches DataManager
        // after every click.
        PlayerPrefs.SetInt("SmallDrug", DataManager.smallDrugNum);

    }

    public void BigBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();

        if (DataManager.bigDrugNum > 0)
        {
            DataManager.bigDrugNum--;
            PlayerStatusManager.Instance.AddHp(100);
            GameManager.Instance.player.GetComponent<SworderController>().ShowDamage(100, 2);
        }
        else
        {
            DataManager.bigDrugNum = 0;
            Toast.Instance.ShowToast("大药水数量不足!");
        }

        PlayerPrefs.SetInt("BigDrug", DataManager.bigDrugNum);
    }

    public void PauseBtnClick()
    {
        AudioManager.Instance.PlayerBtnSound();
        // A timeScale of 0 freezes scaled-time updates and coroutines such as Wait until
        // GoOnBtnClick sets it back to 1.
        Time.timeScale = 0;
        pausePanel.SetActive(true);

        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    public void GoOnBtnClick()
    {
        Time.timeScale = 1;
        AudioManager.Instance.PlayerBtnSound();
        pausePanel.SetActive(false);

        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    public void ReplayBtnClick()
    {
        // Time scale is restored first because the scene fade advances by Time.deltaTime, which
        // stays zero while paused.
        Time.timeScale = 1;
        AudioManager.Instance.PlayerBtnSound();
        PlayerStatusManager.Instance.ReSet();
        EventsCenter.RemoveAllListener(EventsType.AtkBtnClick);
        // The collider and CharacterController are disabled first because Destroy takes effect
        // only at the end of the frame. Until then the player no longer collides or moves.
        GameManager.Instance.player.GetComponent<CapsuleCollider>().enabled = false;
        GameManager.Instance.player.GetComponent<CharacterController>().enabled = false;
        Destroy(GameManager.Instance.player);
        SceneFadeInOut.DoChangeScene("TempScene");
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    public void BackBtnClick()
    {
        Time.timeScale = 1;
        AudioManager.Instance.PlayerBtnSound();
        PlayerStatusManager.Instance.ReSet();
        EventsCenter.RemoveAllListener(EventsType.AtkBtnClick);
        GameManager.Instance.player.GetComponent<CapsuleCollider>().enabled = false;
        GameManager.Instance.player.GetComponent<CharacterController>().enabled = false;
        Destroy(GameManager.Instance.player);
        SceneFadeInOut.DoChangeScene("MainScene");
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }

    public void ReviveBtnCllick()
    {
        AudioManager.Instance.PlayerBtnSound();
        GameManager.Instance.player.GetComponent<CapsuleCollider>().enabled = true;
        GameManager.Instance.player.GetComponent<CharacterController>().enabled = true;
        GameManager.Instance.player.GetComponent<SworderController>().Revive();

        diePanel.SetActive(false);
        PlayerStatusManager.Instance.ReSet();
        EventsCenter.Broadcast(EventsType.PlayerRevive);
        Singleton<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }
}
