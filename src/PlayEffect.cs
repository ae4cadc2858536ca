using UnityEngine;
public class PlayEffect : MonoBehaviour
{
    public WeaponTrail trail;
    private bool playTrail;

    private void Update()
    {
        // The trail is advanced every frame using Time.time. The step passed is
        // Time.fixedDeltaTime, not the frame delta.
        trail.Itterate(Time.time);
        trail.UpdateTrail(Time.time, Time.fixedDeltaTime);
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
