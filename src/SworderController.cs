/*
 * Moves the player character from joystick input through Idle, Move and Death states, and
 * DontDestroyOnLoad keeps it across scene loads. Update does nothing while GameManager.canControl
 * is false; otherwise it reads the stick and runs the current state's handler, with a 0.1 dead
 * zone deciding between Idle and Move. Enemy attack triggers call BeDamage, which lowers hp
 * through PlayerStatusManager and switches to Death at zero. DoDie then plays the death once,
 * disables both colliders and clears GameManager.playerAlive after 2 s. ShowDamage draws pooled
 * floating text for hp changes and for rewards that enemies pay.
 */
using UnityEngine;
using System.Collections;

public class SworderController : MonoBehaviour
{
    private CharacterController ccPlayer;
    private Joystick moveJoy;
    private Animator anim;
    
    [System.NonSerialized]
    public GameManager.PlayerState playerState;
    private float runAnimSpeed = 1;
    private float runSpeed = 6;
    /// <summary>
    /// Lets DoDie run its body once per death, and DoIdle sets it back to true so it rearms after
    /// Revive.
    /// </summary>
    private bool onceDropAndAchievement = true;


    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        ccPlayer = GetComponent<CharacterController>();
        anim = GetComponent<Animator>();
        // The joystick must be tagged JoyStick and present when the player wakes.
        moveJoy = GameObject.FindWithTag("JoyStick").GetComponent<Joystick>();
    }

    void Start()
    {
        anim.speed = runAnimSpeed;
        SetState(GameManager.PlayerState.Idle);
    }

    void Update()
    {
        if (!GameManager.Instance.canControl)
        {
            return;
        }
        float horizontal = moveJoy.MoveInput().x;
        float vertical = moveJoy.MoveInput().z;

        switch (GetState())
        {
            case GameManager.PlayerState.Idle:
                DoIdle(horizontal, vertical);
                break;
            case GameManager.PlayerState.Move:
                DoMove(horizontal, vertical);
                break;
            case GameManager.PlayerState.Death:
                DoDie();
                break;
        }
    }
    void OnTriggerEnter(Collider hit)
    {
        if (hit.tag == "EnemyAttack")
        {
            // Damage is the attackPower of the EnemyCommon on the trigger's parent, 20 by default.
            int num = hit.transform.parent.GetComponent<EnemyCommon>().attackPower;
            BeDamage(num);
        }
    }

    //player use Input to control  
    Vector3 KeyControl(float h, float v)
    {
        // Gives the displacement for one frame, scaled by stick value at 6 units per second: h 1
        // and v 0.5 at 0.02 s gives (0.12, 0, 0.06).
        return new Vector3(h * runSpeed * Time.deltaTime, 0, v * runSpeed * Time.deltaTime);
    }

    //逻辑
    //Move
    void DoMove(float h, float v)
    {
        Vector3 motion = KeyControl(h, v);
        //look at 
        DoRotate(h, v);
        Move(motion);
        // This frame's move is applied before the dead-zone test, so a last small input still
        // moves the player.
        if (h >= -0.1f && h <= 0.1f && v >= -0.1f && v <= 0.1f)
        {
            SetState(GameManager.PlayerState.Idle);
        }
    }

    void Move(Vector3 motion)
    {
        anim.SetBool("Run", true);
        ccPlayer.Move(motion);
    }

    void DoRotate(float h, float v)
    {
        // A released stick gives no direction: the player keeps facing the way it ran.
        if (h != 0 || v != 0)
        {
            transform.rotation = Quaternion.LookRotation(new Vector3(h, 0, v));
        }
    }

    //Idle
    void DoIdle(float h, float v)
    {
        onceDropAndAchievement = true;

        anim.SetBool("Run", false);
        // Either axis at 0.1 or beyond leaves Idle, and Move returns here only when both are
        // inside that band.
        if (h >= 0.1f || h <= -0.1f || v >= 0.1f || v <= -0.1f)
        {
            SetState(GameManager.PlayerState.Move);
        }
    }

    public void Revive()
    {
        anim.SetTrigger("Revive");
        SetState(GameManager.PlayerState.Idle);
    }

    //Die
    void DoDie()
    {
        if (onceDropAndAchievement)
        {
            anim.SetTrigger("Die");
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<CharacterController>().enabled = false;
            onceDropAndAchievement = false;
            // playerAlive turns false only 2 s after the death starts.
            StartCoroutine(DieLogic(2.0f));
        }
    }

    //Function
    void LookAtTarget(Transform player, Vector3 point)
    {
        // The point is flattened to the player's height and then used as a look direction, not as
        // a position.
        point = new Vector3(point.x, player.position.y, point.z);
        player.rotation = Quaternion.LookRotation(point);
    }

    public void BeDamage(int num)
    {
        PlayerStatusManager.Instance.ReduceHp(num);
        ShowDamage(num, 1);
        if (PlayerStatusManager.Instance.hp <= 0)
        {
            SetState(GameManager.PlayerState.Death);
        }
    }

    public void ShowDamage(int num, int kind)
    {
        // kind counts from 1: 1 is red Hp-, 2 green Hp+, 3 yellow gold and 4 cyan diamonds. Any
        // other value is out of range for both arrays.
        string[] condition = new string[4] { "Hp-", "Hp+", "金币+", "钻石+" };
        Color[] colors = new Color[] { Color.red, Color.green, Color.yellow, Color.cyan };
        GameObject mDamage = GameObjectPool.Instance.GetObj("DamageText");
        mDamage.transform.SetParent(GameObject.FindWithTag("Canvas").transform, false);
        RectTransform UIPos = mDamage.transform as RectTransform;
        Vector2 temp = Camera.main.WorldToViewportPoint(transform.position);
        Vector2 fixPosition = new Vector2(temp.x - 0.5f, temp.y - 0.5f);
        Vector2 pos = new Vector2(fixPosition.x * Screen.width, fixPosition.y * Screen.height);
        UIPos.anchoredPosition = pos;
        mDamage.GetComponent<UnityEngine.UI.Text>().text = condition[kind-1] + num.ToString();
        mDamage.GetComponent<UnityEngine.UI.Text>().color = colors[kind-1];
    }

    IEnumerator DieLogic(float t)
    {
        yield return new WaitForSeconds(t);
        GameManager.Instance.playerAlive = false;
    }
    public void SetState(GameManager.PlayerState mState)
    {
        playerState = mState;
    }
    public GameManager.PlayerState GetState()
    {
        return playerState;
    }
}
