/*
 * Plays each game feature end to end from the Login scene that the Play base constructor sets up
 * after resetting static fields and saved values. Commands go through Do, which runs each typed
 * line in order and returns everything printed, so tests search that output for sounds or platform
 * calls. Waits are in seconds of game time and are chosen to land just before or after the fade,
 * dialogue, reward and attack timings the asserts expect. Checks read the active scene, found
 * objects, UI texts, PlayerPrefs and the game's static singletons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a feature of the game, played as a player plays it.
/// </summary>
public class FeatureTests : Play
{
    [Fact]
    public void LoginStartsAndExitGoesToThePhone()
    {
        // The exit button is judged only by the platform call string it prints into Do's output.
        Assert.Contains("currentActivity.tuichu()", Do("click ExitBtn"));
        // One second is enough for the fade to switch scenes; the fade test shows the switch lands
        // between 0.47 and 0.57 s after the click.
        Do("click StartBtn", "wait 1");
        Assert.Equal("MainScene", Scene);
    }

    [Fact]
    public void MainMenuShowsSavedMoneyAndLeadsOn()
    {
        PlayerPrefs.SetInt("Gold", 500);
        PlayerPrefs.SetInt("Dimond", 30);
        // Gold and Dimond are saved before the main menu loads, so the texts it shows are read
        // from PlayerPrefs.
        Do("click StartBtn", "wait 1", "wait 0.1");
        Assert.Equal("500", TextOf("Gold"));
        Assert.Equal("30", TextOf("Dimond"));
        Do("click ShopBtn");
        Assert.True(Shown("Shop"));
        Do("click ShopBack", "click SettingBtn");
        Assert.True(Shown("Setting"));
        Do("click SettingBack", "click LoginBtn", "wait 1");
        Assert.Equal("Login", Scene);
        Do("click StartBtn", "wait 1", "click Level1Btn", "wait 1");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void ShopSellsSwordsAndPotions()
    {
        PlayerPrefs.SetInt("Gold", 1000);
        PlayerPrefs.SetInt("Dimond", 100);
        Do("click StartBtn", "wait 1", "click ShopBtn", "click Sword0");
        // Sword0 is the worn sword on a fresh save (selectSwordIndex 0), so clicking it only shows
        // the toast and charges nothing.
        Assert.Equal("这件装备已经穿在身上了!", TextOf("Toast"));
        Assert.Equal(1000, DataManager.goldNum);
        Do("click Sword1");
        // 100 diamonds down to 12 means Sword1 costs 88; RuleTests saves 87 to be exactly one
        // short.
        Assert.Equal(12, PlayerPrefs.GetInt("Dimond"));
        Assert.True(Shown("Sword1Mark") && !Shown("Sword0Mark"));
        Do("click Sword0", "click SmallPotion", "click BigPotion");
        // Sword0 is no longer worn after Sword1 was bought, so this click buys it back; the three
        // charges total 412, leaving 588 gold.
        Assert.Equal(1000 - 136 - 88 - 188, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(0, DataManager.selectSwordIndex);
        // Each potion bought adds one to its saved count, which starts at 0 on a fresh save.
        Assert.Equal(1, PlayerPrefs.GetInt("SmallDrug"));
        Assert.Equal(1, PlayerPrefs.GetInt("BigDrug"));
    }

    [Fact]
    public void SettingsChangeVolumesAtOnceAndBackSavesThem()
    {
        // The sliders fire onValueChanged as they move, so the music volume already holds 0.6
        // before Back is clicked.
        Do("click StartBtn", "wait 1", "click SettingBtn", "slide SoundSlider 0.3", "slide MusicSlider 0.6");
        Assert.Equal(0.6f, AudioManager.Instance.musicV);
        // The new sound volume is heard on the next sound played, the Back button's own click,
        // printed with its volume.
        Assert.Contains("Sound/Button at volume 0.3", Do("click SettingBack"));
        // Clicking Back is what writes both volumes to PlayerPrefs.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundV"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("MusicV"));
    }

    [Fact]
    public void SceneChangeFadesWithLoadingTextThenShows()
    {
        // Trace from the Level1 click: at 0.47 s the old scene is still active under the fade with
        // its loading text; by 0.57 s Level1 is active but still faded; by 1.07 s the fade image
        // is off.
        Do("click StartBtn", "wait 1", "click Level1Btn", "wait 0.47");
        Assert.Equal("MainScene", Scene);
        Assert.True(Host.Find("Fade").GetComponent<Image>().enabled);
        Assert.True(Shown("LoadText"));
        Do("wait 0.1");
        Assert.Equal("Level1", Scene);
        Assert.True(Host.Find("Fade").GetComponent<Image>().enabled);
        Do("wait 0.5");
        Assert.False(Host.Find("Fade").GetComponent<Image>().enabled);
    }

    [Fact]
    public void LevelStartsWithDialogueThenRewardThenControl()
    {
        // With talk false ToLevel skips the dialogue clicks and waits 0, so the level is checked
        // right as it opens.
        ToLevel(2, false);
        Assert.Equal(3, Enemies.Length);
        Assert.True(Shown("MainMenu(Clone)"));
        // The camera sits at a fixed offset of 9 up and 5 back from the player.
        Assert.Equal(Player.transform.position + new Vector3(0, 9, -5), Camera.main.transform.position);
        // ToLevel's rule of level + 2 clicks means four dialogue steps here; the fourth click
        // below ends the dialogue.
        Do("click Dialog", "click Dialog", "click Dialog");
        Assert.Equal("既然来了,就别走了!", TextOf("Info"));
        Do("click Dialog", "wait 0.5");
        // Half a second after the dialogue the reward panel is up with control still off; by 1.1 s
        // control has returned.
        Assert.True(Shown("Reward") && !GameManager.Instance.canControl);
        Do("wait 0.6");
        Assert.True(GameManager.Instance.canControl);
        // Level2 pays 100 diamonds on top of a fresh save's 0.
        Assert.Equal(100, PlayerPrefs.GetInt("Dimond"));
    }

    [Fact]
    public void JoystickRunsAndTurnsThePlayerOnlyWithControl()
    {
        ToLevel(1, false);
        // Before the dialogue ends the joystick is ignored: the drag, held 0.5 s, leaves the
        // player at the origin, and 1.2 s then covers the reward.
        Do("drag Joystick 0 100", "wait 0.5", "release Joystick", "click Dialog", "click Dialog", "click Dialog", "wait 1.2");
        Assert.Equal(Vector3.zero, Player.transform.position);
        Do("drag Joystick 100 0", "wait 0.5");
        Assert.Equal(GameManager.PlayerState.Move, Player.GetComponent<SworderController>().playerState);
        // A full 100 drag held 0.5 s moves x about 3, so roughly 6 units per second.
        Assert.InRange(Player.transform.position.x, 2.8f, 3.1f);
        Assert.InRange((Player.transform.rotation * new Vector3(0, 0, 1)).x, 0.99f, 1.01f);
        Do("release Joystick", "wait 0.1");
        // Releasing keeps the last facing rather than snapping back.
        Assert.InRange((Player.transform.rotation * new Vector3(0, 0, 1)).x, 0.99f, 1.01f);
        float x = Player.transform.position.x;
        Do("wait 0.5");
        Assert.Equal(GameManager.PlayerState.Idle, Player.GetComponent<SworderController>().playerState);
        // Within 0.6 s of release the state is Idle and x no longer changes.
        Assert.Equal(x, Player.transform.position.x);
    }

    [Fact]
    public void AttackChainsTheComboTowardTheNearestEnemy()
    {
        ToLevel(1);
        WalkUp();
        // The player is turned to face -z, away from the zombies that WalkUp led it toward along
        // +z.
        Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        string sounds = Do(Combo);
        // The three spaced presses of Combo play five attack sounds, Attack0 to Attack4, in order.
        Assert.Matches("Attack0(.|\n)*Attack1(.|\n)*Attack2(.|\n)*Attack3(.|\n)*Attack4", sounds);
        Assert.Equal(AttackController.AttackState.THIRD2, AttackController.Instance.atkState);
        Assert.False(Player.transform.Find("AttackTrigger").GetComponent<SphereCollider>().enabled);
        // Every enemy takes every hit: 70 + 60 + 50 + 70 + 80 = 330, the per-state damage
        // RuleTests checks.
        Assert.All(Enemies, e => Assert.Equal(1000 - 330, e.life));
        // Forward z near 1 means the attack turned the player from 180° back toward the enemies.
        Assert.InRange((Player.transform.rotation * new Vector3(0, 0, 1)).z, 0.9f, 1.01f);
    }

    [Fact]
    public void EnemiesFightBackShowDamageAndPayOnDeath()
    {
        ToLevel(1);
        WalkUp();
        Assert.All(Enemies, e => Assert.Equal(EnemyCommon.CurrentState.Attack, e.enemyState));
        // Enemy hits take 20 each, so hp stays a multiple of 20 and has dropped below 1000.
        Assert.Equal(0, PlayerStatusManager.Instance.hp % 20);
        Assert.True(PlayerStatusManager.Instance.hp < 1000);
        Do("click Attack", "wait 0.25");
        // The first hit's 70 appears as a DamageText within 0.25 s.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == "DamageText" && t.text == "-70");
        Do("wait 0.5");
        // 0.87 matches 1000 life less 70 and 60, the first two states' damage, checked to three
        // decimals.
        Assert.Equal(0.87f, Host.Find("EnemyHp").GetComponent<Image>().fillAmount, 3);
        // Dropping one enemy to 10 life lets the first combo kill it; 1100 here against 1200 after
        // both deaths in the next test puts each kill at 100 gold.
        Enemies[0].life = 10;
        Do(Combo);
        Do(Combo);
        Assert.Equal(1100, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void LastDeathWinsAndTakesControlAway()
    {
        ToLevel(1);
        WalkUp();
        // Each combo takes 330 from every enemy in reach, so 1000 life needs four combos (3 × 330
        // = 990); six bounds the loop.
        for (int i = 0; i < 6 && Enemies.Any(e => e.life > 0); i++)
        {
            Do(Combo);
        }
        Do("wait 0.1");
        Assert.True(Shown("WinPanel"));
        Assert.False(GameManager.Instance.canControl);
        // 1200 is 100 more than a single kill's 1100, one payment per zombie.
        Assert.Equal(1200, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void DeathOpensTheDiePanelAndReviveStartsOver()
    {
        ToLevel(1);
        WalkUp();
        // With enemy hits of 20, 40 hp lasts two hits.
        PlayerStatusManager.Instance.hp = 40;
        Do("wait 2");
        Assert.Equal(GameManager.PlayerState.Death, Player.GetComponent<SworderController>().playerState);
        Assert.False(Player.GetComponent<CapsuleCollider>().enabled);
        Do("wait 2");
        // The die panel comes only after about two more seconds of death.
        Assert.True(Shown("DiePanel"));
        Do("click Revive", "wait 0.1");
        Assert.Equal(1000, PlayerStatusManager.Instance.hp);
        Assert.True(Player.GetComponent<CapsuleCollider>().enabled && Player.GetComponent<CharacterController>().enabled);
        // Revive sends every enemy's animator to the Again state, and within 1.5 s they are
        // hitting the player again.
        Assert.All(Enemies, e => Assert.Equal(Animator.StringToHash("Base Layer.Again"), e.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash));
        Assert.False(Shown("DiePanel"));
        Do("wait 1.5");
        Assert.True(PlayerStatusManager.Instance.hp < 1000);
    }

    [Fact]
    public void PotionsHealUntilNoneAreLeft()
    {
        PlayerPrefs.SetInt("SmallDrug", 1);
        PlayerPrefs.SetInt("BigDrug", 1);
        ToLevel(1);
        PlayerStatusManager.Instance.hp = 900;
        // A small potion heals 40, 900 to 940.
        Do("click SmallBtn");
        Assert.Equal(940, PlayerStatusManager.Instance.hp);
        Do("click BigBtn");
        // The big potion stops at the 1000 cap.
        Assert.Equal(1000, PlayerStatusManager.Instance.hp);
        Do("click SmallBtn");
        // With none left the click only shows a toast, and the saved count stays 0.
        Assert.Equal("小药水数量不足!", TextOf("Toast"));
        Assert.Equal(0, PlayerPrefs.GetInt("SmallDrug"));
    }

    [Fact]
    public void PauseGoOnReplayAndBack()
    {
        ToLevel(1);
        // The drag starts while paused, and the player does not move.
        Do("click PauseBtn", "drag Joystick 0 100", "wait 0.5");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(Vector3.zero, Player.transform.position);
        Do("click GoOn", "wait 0.5", "release Joystick");
        // The same held drag moves the player past z 2 within 0.5 s once GoOn resumes.
        Assert.True(Player.transform.position.z > 2);
        GameObject first = Player;
        Do("click PauseBtn", "click PauseReplay", "wait 1.5");
        Assert.Equal("Level1", Scene);
        // Replay reloads Level1 with a new player object at the origin and both zombies back.
        Assert.NotSame(first, Player);
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(2, Enemies.Length);
        Do("click PauseBtn", "click PauseBack", "wait 1");
        Assert.Equal("MainScene", Scene);
        // Leaving from the pause panel restores timeScale to 1, and no player controller is left
        // in the main scene.
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<SworderController>());
    }

    [Fact]
    public void PanelsOpenOverTheHudAndCloseBackToIt()
    {
        ToLevel(1);
        Do("click BagBtn");
        Assert.True(Shown("Bag(Clone)"));
        // Host.Click on the pause button still returns something while the bag is open.
        Assert.NotNull(Host.Click("PauseBtn"));
        Do("click BagClose", "click StatusBtn");
        // Opening Status after closing Bag shows only Status.
        Assert.True(Shown("Status(Clone)") && !Shown("Bag(Clone)"));
        Do("click StatusClose", "click SkillBtn", "wait 0.6");
        // The skill panel slides in with DOLocalMoveX; 0.6 s is past the tween, so it rests at x
        // 0.
        Assert.Equal(0, Host.Find("Skill(Clone)").transform.localPosition.x);
        Assert.NotNull(Host.Click("PauseBtn"));
        Do("click SkillClose", "wait 0.6");
        // Closing slides it back out to x 1000 and fades its CanvasGroup to 0; the object itself
        // stays and is still found by name, while Host.Click on the pause button now returns null.
        Assert.Equal(1000, Host.Find("Skill(Clone)").transform.localPosition.x);
        Assert.Equal(0, Host.Find("Skill(Clone)").GetComponent<CanvasGroup>().alpha);
        Assert.Null(Host.Click("PauseBtn"));
    }

    [Fact]
    public void ParseXmlReadsNamesAndValues()
    {
        // The expected string is the example Skills recipe's texts run together, as ParseXml is
        // expected to return them.
        Assert.Equal("skill  Slash = 70level  Two = 80skill  Whirl", Deseriallizer.Instance.ParseXml("Skills"));
    }

    [Fact]
    public void PoolsReuseWhatIsGivenBack()
    {
        GameObject text = GameObjectPool.Instance.GetObj("DamageText");
        GameObjectPool.Instance.RecycleObj(text);
        Assert.False(text.activeSelf);
        // A recycled object is inactive and is the next one handed out; with the pool empty again,
        // the following GetObj gives a different object.
        Assert.Same(text, GameObjectPool.Instance.GetObj("DamageText"));
        Assert.NotSame(text, GameObjectPool.Instance.GetObj("DamageText"));

        // With a pool of size 1, once its one object is out Spawn(false) gives null while
        // Spawn(true) still gives one; Recycle refuses an object the pool never handed out.
        ObjectPool<object> pool = new ObjectPool<object>(1);
        object a = pool.Spawn(false);
        Assert.Null(pool.Spawn(false));
        Assert.NotNull(pool.Spawn(true));
        Assert.True(pool.Recycle(a));
        Assert.False(pool.Recycle(new object()));
    }
}
