/*
 * Runs the player's three-step melee combo and its damage window. An attack-button event opens a
 * 0.05 s input window (getFire). Update reads the animator's base layer; while an attack clip is
 * past half way and the window is open, it raises the next Attack bool, and it clears all of them
 * at 90%. FirstAttack1 to ThirdAttack2 record the active hit in atkState, play a sound and open
 * the attack trigger for 0.1 s. Enemy0 reads atkState and the static fractions to size its damage,
 * and enemies report themselves through SelectNearByEnemy and RemoveNearByEnemy so Update can turn
 * the player toward the nearest one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class AttackController : AnimatorBase
{
    /// <summary>
    /// Enemy0 multiplies PlayerStatusInfo.Instance.Attack by these fractions for each hit kind, so
    /// with Attack 100 a FIRST1 hit deals 70 and a SECOND hit deals 50.
    /// </summary>
    public static float firstAtkPower2Percent = 0.6f;
    public static float firstAtkPower1Percent = 0.7f;
    public static float secondAtkPowerPercent = 0.5f;
    public static float thirdAtkPower1Percent = 0.7f;
    public static float thirdAtkPower2Percent = 0.8f;

    public enum AttackState
    {
        NONE,
        FIRST1,
        FIRST2,
        SECOND,
        THIRD1,
        THIRD2
    }
    /// <summary>
    /// Assigned only in Awake, so Instance is null until this component has woken.
    /// </summary>
    private static AttackController _instance;

    private WeaponTrail trail;
    private SphereCollider atkCollider;
    public AttackState atkState;
    /// <summary>
    /// True only for 0.05 s after each attack-button event, and Update treats it as a pending
    /// press.
    /// </summary>
    private bool getFire;
    private EnemyCommon nearEnemy;
    private List<EnemyCommon> nearEnemys = new List<EnemyCommon>();

    public static AttackController Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
        anim = GetComponent<Animator>();
        atkCollider = transform.Find("AttackTrigger").GetComponent<SphereCollider>();
        trail = transform.GetComponentInChildren<WeaponTrail>();
        // The button listener is added only in scenes whose name contains Level, so elsewhere
        // getFire never turns on.
        if (SceneManager.GetActiveScene().name.Contains("Level"))
        {
            EventsCenter.AddListener(EventsType.AtkBtnClick, GetFire);
        }
    }
    void Update()
    {
        currentBaseState = anim.GetCurrentAnimatorStateInfo(0);
        // ATTACK1 to ATTACK3 are state hashes held by AnimatorBase. During any of them the trail
        // gets the current time and the player turns toward nearEnemy by 10 × deltaTime of the way
        // each frame, about 0.17 at 60 fps.
        if (currentBaseState.fullPathHash == ATTACK1 || currentBaseState.fullPathHash == ATTACK2 || currentBaseState.fullPathHash == ATTACK3)
        {
            trail.Itterate(Time.time);
            trail.UpdateTrail(Time.time, Time.deltaTime);
            if (nearEnemy)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(nearEnemy.transform.position - transform.position), 10 * Time.deltaTime);
            }
        }
        else
        {
            trail.Itterate(0);
            trail.UpdateTrail(Time.time, Time.deltaTime);
        }
        //第一击后的动作
        if (getFire && CanAttack())
        {
            anim.SetBool("Attack1", true);
        }
        if (currentBaseState.fullPathHash == ATTACK1)
        {
            //执行1,2
            if (currentBaseState.normalizedTime >= 0.5 && getFire)
            {
                anim.SetBool("Attack2", true);
                anim.SetBool("Attack1", false);
            }
            // From 90% on, all three bools are cleared each frame, so a press landing then does
            // not chain.
            if (currentBaseState.normalizedTime >= 0.9)
            {
                ResetState();
            }
        }
        if (currentBaseState.fullPathHash == ATTACK2)
        {
            //执行2,3           
            if (currentBaseState.normalizedTime >= 0.5 && getFire)
            {
                anim.SetBool("Attack3", true);
                anim.SetBool("Attack2", false);
            }
            if (currentBaseState.normalizedTime >= 0.9)
            {
                ResetState();
            }
        }
        if (currentBaseState.fullPathHash == ATTACK3)
        {
            if (currentBaseState.normalizedTime >= 0.9)
            {
                ResetState();
            }
        }
    }
    //能否攻击
    public bool CanAttack()
    {
        // Returns true unconditionally, so only getFire gates the combo start in Update.
        return true;
    }
    //第一次攻击1
    public void FirstAttack1()
    {
        // Acts only in scenes whose name contains Level. The hit kind set here stays in atkState
        // after the trigger closes, until the next attack method runs.
        if (SceneManager.GetActiveScene().name.Contains("Level"))
        {
            atkState = AttackState.FIRST1;
            AudioManager.Instance.PlayAtkSound(0);
            StartCoroutine(OpenAtkTrigger(0.1f));
        }
    }
    //第一次攻击2
    public void FirstAttack2()
    {
        if (SceneManager.GetActiveScene().name.Contains("Level"))
        {
            atkState = AttackState.FIRST2;
            AudioManager.Instance.PlayAtkSound(1);
            StartCoroutine(OpenAtkTrigger(0.1f));
        }
    }
    private void GetFire()
    {
        print("getfire");
        // Each event starts its own coroutine, so two presses 0.03 s apart leave getFire false
        // from 0.05 s to 0.08 s, when the first coroutine has cleared it.
        StartCoroutine(OpenAtk(0.05f));
    }
    IEnumerator OpenAtk(float t)
    {
        getFire = true;
        yield return new WaitForSeconds(t);
        getFire = false;
    }
    IEnumerator OpenAtkTrigger(float t)
    {
        atkCollider.enabled = true;
        yield return new WaitForSeconds(t);
        atkCollider.enabled = false;
    }
    public void RemoveNearByEnemy(EnemyCommon enemy)
    {
        nearEnemys.Remove(enemy);
        // nearEnemy is cleared only when the removed enemy was the current target; otherwise the
        // target is kept.
        if (nearEnemy == enemy)
        {
            nearEnemy = null;
        }
    }

    void ResetState()
    {
        anim.SetBool("Attack1", false);
        anim.SetBool("Attack2", false);
        anim.SetBool("Attack3", false);
    }
    //第二次攻击动作
    public void SecondAttack()
    {
        if (SceneManager.GetActiveScene().name.Contains("Level"))
        {
            atkState = AttackState.SECOND;
            AudioManager.Instance.PlayAtkSound(2);
            StartCoroutine(OpenAtkTrigger(0.1f));
        }
    }
    public void SelectNearByEnemy(EnemyCommon enemy)
    {
        // Adds each enemy once, then scans for the smallest dis, starting from the caller. With
        // the caller at 5 and a listed enemy at 2, the target becomes the latter, and the strict <
        // keeps the earlier candidate on ties.
        if (!nearEnemys.Contains(enemy))
        {
            nearEnemys.Add(enemy);
        }
        EnemyCommon nearest = enemy;
        foreach (var item in nearEnemys)
        {
            if (item.dis < nearest.dis)
            {
                nearest = item;
            }
        }
        nearEnemy = nearest;
    }
    
    void Start()
    {
        atkCollider.enabled = false;
        atkState = AttackState.NONE;
    }

    //第三次攻击1
    public void ThirdAttack1()
    {
        // Unlike the first and second attacks, the third ones set the state without a scene-name
        // check.
        atkState = AttackState.THIRD1;
        AudioManager.Instance.PlayAtkSound(3);
        StartCoroutine(OpenAtkTrigger(0.1f));
    }
    //第三次攻击 2
    public void ThirdAttack2()
    {
        atkState = AttackState.THIRD2;
        AudioManager.Instance.PlayAtkSound(4);
        StartCoroutine(OpenAtkTrigger(0.1f));
    }
}
