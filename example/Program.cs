/*
 * Registers a builder for each scene name and resource path in Host's tables, loads Login, and
 * then turns each console line into one call on Host or into a printout of the current state. The
 * builders make GameObjects, add the game's components and wire each button or slider to a method
 * of the UI script beside it, so a command that names an object reaches that script. Show reads
 * back the active scene, the texts and filled bars that can be seen, every slider, the player and
 * the enemies. Main runs Start once before it reads any line.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: the host's part. It builds the scenes and prefabs that the engine would load, loads
/// Login, and passes a player's commands, one a line, to the game.
/// </summary>
public class Program
{
    public static void Main()
    {
        Start();
        string line;
        // ReadLine gives null at the end of input, which ends the loop; an empty line is still
        // passed on, and Run ignores it.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Host.scenes["Login"] = Login;
        Host.scenes["MainScene"] = MainScene;
        // Both levels share one builder; what differs comes from GameManager, which reads the
        // level list by the active scene's name.
        Host.scenes["Level1"] = Level;
        Host.scenes["Level2"] = Level;
        Host.scenes["TempScene"] = () => Make("TempScene", Stage()).AddComponent<TempScene>();
        // The keys are the paths the game hands to Resources.Load: GameManager asks for "Prefab/"
        // plus the selected player name and "Prefab/Enemy" plus an enemy type, so enemy type 0
        // needs "Prefab/Enemy0".
        Host.prefabs["Prefab/Player_Sword"] = Player;
        Host.prefabs["Prefab/Enemy0"] = Enemy;
        Host.prefabs["Prefab/HpBar"] = HpBar;
        Host.prefabs["Pools/DamageText"] = DamageNumber;
        // UIManager loads "UIPanel/" plus the panel type's name, so these four keys match
        // MainMenu, Skill, Bag and Status.
        Host.prefabs["UIPanel/MainMenu"] = Hud;
        Host.prefabs["UIPanel/Skill"] = Skill;
        Host.prefabs["UIPanel/Bag"] = () => BlankPanel("Bag");
        Host.prefabs["UIPanel/Status"] = () => BlankPanel("Status");
        Host.LoadScene("Login");
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so doubled spaces still give the right word count and a blank
        // line gives no words at all.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string why = null;
        float x;
        float y;
        if (w.Length == 0)
        {
            return;
        }
        else if (w[0] == "click" && w.Length == 2)
        {
            why = Host.Click(w[1]);
        }
        else if (w[0] == "drag" && w.Length == 4 && Number(w[2], out x) && Number(w[3], out y))
        {
            why = Host.Drag(w[1], x, y);
        }
        else if (w[0] == "release" && w.Length == 2)
        {
            why = Host.Release(w[1]);
        }
        else if (w[0] == "slide" && w.Length == 3 && Number(w[2], out x))
        {
            why = Host.Slide(w[1], x);
        }
        else if (w[0] == "wait" && w.Length == 2 && Number(w[1], out x))
        {
            // Wait returns nothing, so why stays null and nothing is printed.
            Host.Wait(x);
        }
        else if (w[0] == "show" && w.Length == 1)
        {
            Show();
        }
        else
        {
            why = "unknown command: " + line + " (click NAME, drag NAME X Y, release NAME, slide NAME VALUE, wait SECONDS, show)";
        }
        // Only Host's calls and an unmatched line set why; a null result means the command went
        // through quietly.
        if (why != null)
        {
            Console.WriteLine(why);
        }
    }

    static bool Number(string s, out float f)
    {
        // The invariant culture makes "0.5" parse the same whatever the machine's locale; Float
        // allows a sign, a decimal point and an exponent.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
    }

    static void Show()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // A text is skipped when it is disabled or sits under a zero-alpha group, which is how a
        // closed Skill panel drops out of the list.
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (t.enabled && Seen(t))
            {
                Console.WriteLine("text " + t.name + ": " + t.text);
            }
        }
        foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            // Only Filled images are listed, and here those are the ones made by Bar, whose
            // fillAmount gives a health share.
            if (i.enabled && i.type == Image.Type.Filled && Seen(i))
            {
                Console.WriteLine("fill " + i.name + ": " + i.fillAmount.ToString(CultureInfo.InvariantCulture));
            }
        }
        foreach (Slider s in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            // Sliders are listed whether or not they can be seen.
            Console.WriteLine("slider " + s.name + ": " + s.value.ToString(CultureInfo.InvariantCulture));
        }
        foreach (SworderController p in UnityEngine.Object.FindObjectsOfType<SworderController>())
        {
            // The hp printed is the shared PlayerStatusManager value, not a field on the player
            // object.
            Console.WriteLine("player at " + p.transform.position + " " + p.playerState + " hp " + PlayerStatusManager.Instance.hp);
        }
        foreach (Enemy0 e in UnityEngine.Object.FindObjectsOfType<Enemy0>())
        {
            Console.WriteLine("enemy at " + e.transform.position + " " + e.enemyState + " life " + e.life);
        }
    }

    // Hidden under a CanvasGroup of alpha 0, as the Skill panel is once closed.
    static bool Seen(Component c)
    {
        // The walk climbs through every ancestor, so a zero alpha anywhere above hides the
        // component; with no CanvasGroup on the way, it counts as seen.
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            CanvasGroup g = t.GetComponent<CanvasGroup>();
            if (g != null && g.alpha == 0)
            {
                return false;
            }
        }
        return true;
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // Passing false keeps the object's local position, rotation and scale as they stand
        // relative to the new parent; a null parent leaves the object at the root.
        go.transform.SetParent(parent, false);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        Button b = Make(name, parent).AddComponent<Button>();
        // A null action gives a button with no listener, as the Attack button in Hud uses.
        if (onClick != null)
        {
            b.onClick.AddListener(onClick);
        }
        return b;
    }

    static Slider Slide(string name, Transform parent, UnityAction onChange)
    {
        Slider s = Make(name, parent).AddComponent<Slider>();
        // The slider's new value is dropped, because the callbacks take no argument.
        s.onValueChanged.AddListener(v => onChange());
        return s;
    }

    static Image Bar(string name, Transform parent)
    {
        Image i = Make(name, parent).AddComponent<Image>();
        // Filled is the image type Show looks for when it prints fill amounts.
        i.type = Image.Type.Filled;
        return i;
    }

    static GameObject Panel(string name, Transform parent, string title)
    {
        GameObject p = Make(name, parent);
        Label(name + "Title", p.transform, title);
        // The panel starts hidden; the UI script that holds it shows it.
        p.SetActive(false);
        return p;
    }

    // Every scene: the camera, the canvas and the fade image with its loading text.
    static Transform Stage()
    {
        // The MainCamera tag lets Camera.main find this camera, and the Canvas tag is what Toast
        // and UIManager search for to parent their objects.
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
        Transform canvas = Make("Canvas", null, "Canvas").transform;
        GameObject fade = Make("Fade", canvas);
        fade.AddComponent<Image>();
        fade.AddComponent<SceneFadeInOut>();
        // The loading text begins hidden under the fade image.
        Label("LoadText", fade.transform, "Loading...").gameObject.SetActive(false);
        return canvas;
    }

    static void Login()
    {
        LoginUI ui = Make("LoginUI", Stage()).AddComponent<LoginUI>();
        ui.startBtn = Btn("StartBtn", ui.transform, ui.StartBtnClick);
        ui.exitBtn = Btn("ExitBtn", ui.transform, ui.ExitBtnClick);
    }

    static void MainScene()
    {
        MainUI ui = Make("MainUI", Stage()).AddComponent<MainUI>();
        Transform t = ui.transform;
        ui.gold = Label("Gold", t);
        ui.dimond = Label("Dimond", t);
        Btn("ShopBtn", t, ui.ShopBtnClick);
        Btn("SettingBtn", t, ui.SettingBtnClick);
        Btn("LoginBtn", t, ui.BackBtnClick);
        Btn("Level1Btn", t, ui.Level1BtnClick);
        Btn("Level2Btn", t, ui.Level2BtnClick);

        ui.shopUi = Panel("Shop", t, "Shop");
        ShopUI shop = ui.shopUi.AddComponent<ShopUI>();
        shop.gold = Label("ShopGold", shop.transform);
        shop.dimond = Label("ShopDimond", shop.transform);
        shop.marks = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Copying the loop index gives each lambda its own value; capturing i itself would
            // hand every button 2, its value after the loop.
            int sword = i;
            Button b = Btn("Sword" + i, shop.transform, () => shop.SwordBtnClick(sword));
            shop.marks[i] = Label("Sword" + i + "Mark", b.transform, "Equipped").gameObject;
        }
        Btn("SmallPotion", shop.transform, shop.SmallClick);
        Btn("BigPotion", shop.transform, shop.BigClick);
        Btn("ShopBack", shop.transform, shop.BackBtnClick);

        ui.settingUi = Panel("Setting", t, "Settings");
        SettingUI setting = ui.settingUi.AddComponent<SettingUI>();
        setting.sound = Slide("SoundSlider", setting.transform, setting.SVChange);
        setting.music = Slide("MusicSlider", setting.transform, setting.MVChange);
        Btn("SettingBack", setting.transform, setting.BackBtnClick);
    }

    static void Level()
    {
        Stage();
        // Only the stage and GameManager are built here; GameManager's Start adds the HUD, the
        // player and the enemies.
        Make("GameManager").AddComponent<GameManager>();
    }

    static GameObject Player()
    {
        GameObject p = Make("Player_Sword", null, "Player");
        p.AddComponent<CharacterController>();
        p.AddComponent<CapsuleCollider>();
        Animator a = p.AddComponent<Animator>();
        // Die is a held trigger, so once entered it does not end by time; Revive, also a trigger,
        // can cut it short.
        a.states.Add(new AnimatorState("Die", 1) { trigger = true, hold = true });
        a.states.Add(new AnimatorState("Revive", 1) { trigger = true });
        // from lets Attack3 start only out of Attack2, and Attack2 only out of Attack1, and lets
        // each cut its source short; events go to the player's scripts at normalized times, so
        // ThirdAttack1 at 0.3 of Attack3's 0.8 s comes about 0.24 s in.
        a.states.Add(new AnimatorState("Attack3", 0.8f) { from = "Attack2", events = { { 0.3f, "ThirdAttack1" }, { 0.6f, "ThirdAttack2" } } });
        a.states.Add(new AnimatorState("Attack2", 0.6f) { from = "Attack1", events = { { 0.4f, "SecondAttack" } } });
        a.states.Add(new AnimatorState("Attack1", 0.6f) { events = { { 0.2f, "FirstAttack1" }, { 0.4f, "FirstAttack2" } } });
        a.states.Add(new AnimatorState("Run", 0.8f) { loop = true });
        // The player's hitbox is tagged Weapon and the enemy's EnemyAttack, so the two sides'
        // triggers can be told apart.
        Trigger(p, "Weapon");
        Make("Sword", p.transform).AddComponent<WeaponTrail>();
        p.AddComponent<SworderController>();
        p.AddComponent<AttackController>();
        return p;
    }

    // The attack's hitbox, in front of its owner and closed until a hit opens it.
    static void Trigger(GameObject owner, string tag)
    {
        SphereCollider c = Make("AttackTrigger", owner.transform, tag).AddComponent<SphereCollider>();
        c.isTrigger = true;
        c.radius = 1.5f;
        c.enabled = false;
        // With radius 1.5 set 1.5 along the owner's forward axis, the sphere spans from the
        // owner's centre to 3 units ahead.
        c.transform.localPosition = new Vector3(0, 0, 1.5f);
    }

    static GameObject Enemy()
    {
        GameObject e = Make("Enemy0", null, "Enemy");
        e.AddComponent<UnityEngine.AI.NavMeshAgent>();
        e.AddComponent<CapsuleCollider>();
        Animator a = e.AddComponent<Animator>();
        a.states.Add(new AnimatorState("Die", 1) { trigger = true, hold = true });
        a.states.Add(new AnimatorState("Win", 1) { trigger = true });
        a.states.Add(new AnimatorState("Hit", 0.3f) { trigger = true });
        a.states.Add(new AnimatorState("Again", 0.5f) { trigger = true });
        // Because Attack loops, its Attacking event fires once per pass, halfway through each 1 s
        // cycle.
        a.states.Add(new AnimatorState("Attack", 1) { loop = true, events = { { 0.5f, "Attacking" } } });
        a.states.Add(new AnimatorState("Follow", 1) { loop = true });
        a.states.Add(new AnimatorState("Shake", 1) { loop = true });
        Trigger(e, "EnemyAttack");
        e.AddComponent<Enemy0>();
        return e;
    }

    static GameObject HpBar()
    {
        GameObject bar = Make("HpBar");
        bar.AddComponent<EnemyHpBar>();
        // The bar image is a child of the object that carries EnemyHpBar.
        Bar("EnemyHp", bar.transform);
        return bar;
    }

    static GameObject DamageNumber()
    {
        GameObject d = Make("DamageText");
        d.AddComponent<Text>();
        d.AddComponent<DamageText>();
        return d;
    }

    // The level's HUD.
    static GameObject Hud()
    {
        GameObject hud = Make("MainMenu");
        // The CanvasGroup gives the HUD an alpha that Seen can read.
        hud.AddComponent<CanvasGroup>();
        MainMenuPanel m = hud.AddComponent<MainMenuPanel>();
        Transform t = hud.transform;
        m.hpText = Label("Hp", t);
        m.hpBar = Bar("HpBar", t);
        m.small = Label("SmallNum", t);
        m.big = Label("BigNum", t);
        Btn("SmallBtn", t, m.SmallBtnClick);
        Btn("BigBtn", t, m.BigBtnClick);
        Btn("PauseBtn", t, m.PauseBtnClick);
        Btn("BagBtn", t, m.BagBtnClick);
        Btn("StatusBtn", t, m.StatusBtnClick);
        Btn("SkillBtn", t, m.SkillBtnClick);
        Btn("Attack", t, null).gameObject.AddComponent<AttackBtn>();
        GameObject joy = Make("Joystick", t, "JoyStick");
        joy.AddComponent<Image>();
        joy.AddComponent<Joystick>();

        m.dialog = Btn("Dialog", t, m.DialogClick).gameObject;
        m.info = Label("Info", m.dialog.transform);
        // Dialog and Reward start hidden, and each end panel below starts hidden through Panel.
        m.dialog.SetActive(false);
        m.reward = Label("Reward", t, "Reward!").gameObject;
        m.reward.SetActive(false);
        m.winPanel = Panel("WinPanel", t, "Victory");
        Btn("WinReplay", m.winPanel.transform, m.ReplayBtnClick);
        Btn("WinBack", m.winPanel.transform, m.BackBtnClick);
        m.pausePanel = Panel("PausePanel", t, "Paused");
        Btn("GoOn", m.pausePanel.transform, m.GoOnBtnClick);
        Btn("PauseReplay", m.pausePanel.transform, m.ReplayBtnClick);
        Btn("PauseBack", m.pausePanel.transform, m.BackBtnClick);
        m.diePanel = Panel("DiePanel", t, "You died");
        Btn("Revive", m.diePanel.transform, m.ReviveBtnCllick);
        Btn("DieBack", m.diePanel.transform, m.BackBtnClick);
        return hud;
    }

    static GameObject Skill()
    {
        GameObject p = Make("SkillPanel");
        p.AddComponent<CanvasGroup>();
        SkillPanel s = p.AddComponent<SkillPanel>();
        Label("SkillTitle", p.transform, "Skills");
        Btn("SkillClose", p.transform, s.OnClosePanel);
        return p;
    }

    // Bag and Status have no panel script in the game's files: a blank panel that can be closed.
    static GameObject BlankPanel(string name)
    {
        GameObject p = Make(name + "Panel");
        p.AddComponent<CanvasGroup>();
        p.AddComponent<BasePanel>();
        Label(name + "Title", p.transform, name);
        // PopPanel closes whichever panel is on top of UIManager's stack and resumes the one under
        // it, so this button closes Bag or Status only while that panel is on top.
        Btn(name + "Close", p.transform, () => UIManager.Instance.PopPanel());
        return p;
    }
}
