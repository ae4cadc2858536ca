/*
 * Holds the data shared by enemy types: nav agent, distance to the player, and starting life,
 * attack power and experience. These stay out of serialization so the defaults here apply.
 */
using UnityEngine;

public class EnemyCommon : MonoBehaviour
{
    public enum CurrentState
    {
        Parse = 0,
        Follow = 1,
        Attack = 2,
        Die = 3,
    }


    public GameObject beAttackFxOld;
    public Transform effectPos;
    [System.NonSerialized]
    public UnityEngine.AI.NavMeshAgent nav;
    public float dis;
    [System.NonSerialized]
    public int life=1000;
    [System.NonSerialized]
    public int attackPower=20;
    [System.NonSerialized]
    public int provideExp=50;
}
