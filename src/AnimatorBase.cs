using UnityEngine;

/// <summary>
/// Holds the animator and the base-layer hashes of the three attack states.
/// </summary>
public class AnimatorBase : MonoBehaviour
{
    public static int ATTACK1 = Animator.StringToHash("Base Layer.Attack1");
    public static int ATTACK2 = Animator.StringToHash("Base Layer.Attack2");
    public static int ATTACK3 = Animator.StringToHash("Base Layer.Attack3");

    [System.NonSerialized]
    public Animator anim;
    [System.NonSerialized]
    public AnimatorStateInfo currentBaseState;
}
