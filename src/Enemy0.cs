/*
 * Drives one melee enemy through a distance-based state machine aimed at the Player-tagged object.
 * Each frame Update refreshes dis and runs the handler for enemyState. In Parse the enemy waits or
 * turns to face the player, in Follow it paths toward it, in Attack it turns and swings, and in
 * Die it pays a scene-based reward once and removes itself. Weapon hits arrive in OnTriggerEnter,
 * which sizes damage from AttackController's current hit kind; at zero life BeDamage drops the
 * enemy from the player's nearby list and moves it to Die. Start spawns an EnemyHpBar bound to
 * this enemy, and the PlayerRevive event sends it back to Parse.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Enemy0 : EnemyCommon
{
    public int thisZombieIndex;
    public CurrentState enemyState;

    private Transform followpos;
    private Animator anim;
    private SphereCollider atkCollider;
    private float heartBeatTimer;
    /// <summary>
    /// Guards the one-shot actions, the Win trigger in DoAttack and the reward and removal in
    /// DoDie, and DoParse sets it back to true.
    /// </summary>
    private bool onceDropAndAchievement = true;
    private float heartBeatTime = 0.5f;

    void Awake()
    {
        anim = GetComponent<Animator>();
        nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
        atkCollider = transform.Find("AttackTrigger").GetComponent<SphereCollider>();
        EventsCenter.AddListener(EventsType.PlayerRevive, DoPlayerAgain);
    }

    void Start()
    {
        thisZombieIndex = 0;
        onceDropAndAchievement = true;
        followpos = GameObject.FindWithTag("Player").transform;
        // AttackController.SelectNearByEnemy compares dis to choose the player's target, so it is
        // seeded here before the first Update.
        dis = Vector3.Distance(transform.position, followpos.position);
        enemyState = CurrentState.Parse;
        //实例化前端对应的血条
        GameObject hpbar = Instantiate(Resources.Load<GameObject>("Prefab/HpBar"));
        hpbar.GetComponent<EnemyHpBar>().m_Owner = this;
        hpbar.transform.SetParent(GameObject.FindWithTag("Canvas").transform, false);
        // The first sibling draws before, and so behind, the canvas's other children.
        hpbar.transform.SetAsFirstSibling();
        RectTransform UIPos = hpbar.transform as RectTransform;
        // Viewport coordinates run from 0 to 1 starting at the bottom-left. Subtracting 0.5 and
        // scaling by screen size gives a pixel offset from the screen centre, so (0.75, 0.5) on
        // 1920×1080 gives (480, 0), taken nav.height above the enemy's feet.
        Vector2 temp = Camera.main.WorldToViewportPoint(transform.position + transform.up * nav.height);
        Vector2 fixPosition = new Vector2(temp.x - 0.5f, temp.y - 0.5f);
        Vector2 pos = new Vector2(fixPosition.x * Screen.width, fixPosition.y * Screen.height);

        UIPos.anchoredPosition = pos;
    }

    void Update()
    {
        if (followpos)
        {
            UpdateDistance();
        }
        switch (enemyState)
        {
            case CurrentState.Parse: DoParse(); break;
            case CurrentState.Follow: DoFollow(); break;
            case CurrentState.Attack: DoAttack(); break;
            case CurrentState.Die: DoDie(); break;
        }
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.tag == "Weapon")
        {
            float num = 0;
            // Damage is Attack times the fraction for the hit kind in progress, so with Attack 100
            // a THIRD2 hit deals 80. NONE matches no case, and the hit still goes through BeDamage
            // with 0.
            switch (AttackController.Instance.atkState)
            {
                case AttackController.AttackState.FIRST1:
                    num = PlayerStatusInfo.Instance.Attack * AttackController.firstAtkPower1Percent;
                    break;
                case AttackController.AttackState.FIRST2:
                    num = PlayerStatusInfo.Instance.Attack * AttackController.firstAtkPower2Percent;
                    break;
                case AttackController.AttackState.SECOND:
                    num = PlayerStatusInfo.Instance.Attack * AttackController.secondAtkPowerPercent;
                    break;
                case AttackController.AttackState.THIRD1:
                    num = PlayerStatusInfo.Instance.Attack * AttackController.thirdAtkPower1Percent;
                    break;
                case AttackController.AttackState.THIRD2:
                    num = PlayerStatusInfo.Instance.Attack * AttackController.thirdAtkPower2Percent;
                    break;
            }
            BeDamage(num);
        }
    }
    public void DoPlayerAgain()
    {
        StartCoroutine(WaitToAgain());
    }
    IEnumerator WaitToAgain()
    {
        // Plays Again, then restarts the state machine from Parse 0.5 s later.
        anim.SetTrigger("Again");
        yield return new WaitForSeconds(0.5f);
        enemyState = CurrentState.Parse;
    }

    void UpdateDistance()
    {
        dis = Vector3.Distance(transform.position, followpos.position);
    }

    void DoParse()
    {
        onceDropAndAchievement = true;
        anim.SetBool("Again", false);
        nav.ResetPath();
        anim.SetBool("Follow", false);
        anim.SetBool("Attack", false);
        // Beyond 8 the enemy idles, between 6 and 8 it faces the player and shakes, and under 6 it
        // follows. At exactly 8 or 6 no branch matches and nothing changes this frame.
        if (dis > 8)
        {
            anim.SetBool("Shake", false);
        }
        else if (dis < 8 && dis > 6)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(followpos.position - transform.position), 3 * Time.deltaTime);
            anim.SetBool("Shake", true);
        }
        else if (dis < 6)
        {
            enemyState = CurrentState.Follow;
        }
    }
    void DoFollow()
    {
        if (followpos)
        {
            // SendMessage reaches SelectNearByEnemy on the player object's components, which keeps
            // this enemy in the player's target list every frame.
            followpos.SendMessage("SelectNearByEnemy", this);
            nav.destination = followpos.position;
        }
        anim.SetBool("Attack", false);
        anim.SetBool("Follow", true);

        if (life <= 0)
        {
            enemyState = CurrentState.Die;
        }
        if (dis > 6)
        {
            enemyState = CurrentState.Parse;
        }
        else if (dis < 3)
        {
            enemyState = CurrentState.Attack;
        }
    }
    void DoAttack()
    {
        // Clearing the path stops the agent while attacking.
        nav.ResetPath();
        if (PlayerStatusManager.Instance.hp <= 0 && onceDropAndAchievement)
        {
            onceDropAndAchievement = false;
            anim.SetTrigger("Win");
        }
        if (followpos)
        {
            followpos.SendMessage("SelectNearByEnemy", this);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(followpos.position - transform.position), 3 * Time.deltaTime);
        }
        anim.SetBool("Attack", true);
        anim.SetBool("Follow", false);
        // Only a distance strictly between 3 and 6 leaves this state, back to Follow.
        if (dis > 3 && dis < 6)
        {
            enemyState = CurrentState.Follow;
        }
    }

    void DoDie()
    {
        if (onceDropAndAchievement)
        {
            // Level1 pays 100 gold and Level2 pays 50 diamonds, each saved to PlayerPrefs and
            // shown through the player's ShowDamage kinds 3 and 4; other scenes pay nothing.
            if (SceneManager.GetActiveScene().name == "Level1")
            {
                DataManager.goldNum += 100;
                PlayerPrefs.SetInt("Gold", DataManager.goldNum);
                GameManager.Instance.player.GetComponent<SworderController>().ShowDamage(100, 3);
            }
            if (SceneManager.GetActiveScene().name == "Level2")
            {
                DataManager.dimandNum += 50;
                PlayerPrefs.SetInt("Dimond", DataManager.dimandNum);
                GameManager.Instance.player.GetComponent<SworderController>().ShowDamage(50, 4);
            }
            anim.SetTrigger("Die");
            // Turning off the body collider stops further weapon hits, and the object is destroyed
            // 3 s later.
            GetComponent<CapsuleCollider>().enabled = false;
            onceDropAndAchievement = false;
            GameManager.Instance.killedNum++;
            Destroy(gameObject, 3.0f);
        }
    }

    /// <summary>
    /// by animation event call this function  
    /// </summary>
    public void Attack() { }

    /// <summary>
    /// different from player's Being Damged
    /// </summary>
    public void BeDamage(float num)
    {
        // Damage is truncated to int, so a 73.5 hit removes 73. Every hit plays Hit and resets to
        // Parse, which moves on to Follow or Attack in later frames from the current distance.
        life -= (int)num;
        ShowDamage((int)num);
        anim.SetTrigger("Hit");
        enemyState = CurrentState.Parse;
        if (life <= 0)
        {
            // Leaving the player's nearby list first keeps the player from turning toward a dead
            // enemy.
            followpos.SendMessage("RemoveNearByEnemy", this);
            enemyState = CurrentState.Die;
        }
    }
    /// <summary>
    /// show text for damage
    /// </summary>
    public void ShowDamage(int num)
    {
        GameObject mDamage = GameObjectPool.Instance.GetObj("DamageText");
        mDamage.transform.SetParent(GameObject.FindWithTag("Canvas").transform, false);
        RectTransform UIPos = mDamage.transform as RectTransform;
        // Uses the same centre-offset conversion as the bar in Start, taken at the enemy's feet,
        // and the pooled text is white and reads -num.
        Vector2 temp = Camera.main.WorldToViewportPoint(transform.position);
        Vector2 fixPosition = new Vector2(temp.x - 0.5f, temp.y - 0.5f);
        Vector2 pos = new Vector2(fixPosition.x * Screen.width, fixPosition.y * Screen.height);
        UIPos.anchoredPosition = pos;
        mDamage.GetComponent<UnityEngine.UI.Text>().text = "-" + num.ToString();
        mDamage.GetComponent<UnityEngine.UI.Text>().color = Color.white;
    }

    /// <summary>
    /// by animation event call this function Attacking
    /// </summary>
    public void Attacking()
    {
        // Opens the enemy's own AttackTrigger for 0.1 s, the only window in which it can hit.
        StartCoroutine(OpenAtkTrigger(0.1f));
    }
    IEnumerator OpenAtkTrigger(float t)
    {
        atkCollider.enabled = true;
        yield return new WaitForSeconds(t);
        atkCollider.enabled = false;
    }

}
