using UnityEngine;
public class PlayEffect : MonoBehaviour
{
    public WeaponTrail trail;
    private bool playTrail;

    private void Update()
    {
        // The trail takes new points only between StartEffect and StopEffect (0 adds none, as in
        // AttackController) and is updated every frame by the frame delta.
        trail.Itterate(playTrail ? Time.time : 0);
        trail.UpdateTrail(Time.time, Time.deltaTime);
    }

    //攻击刀光结束
    public void StopEffect()
    {
        playTrail = false;
    }

    //攻击刀光开始
    public void StartEffect()
    {
        playTrail = true;
    }
}
