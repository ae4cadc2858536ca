// Stand-in for the weapon-trail renderer: a renderer draws nothing on these machines.
using UnityEngine;

public class WeaponTrail : MonoBehaviour
{
    public void Itterate(float itterateTime)
    {
    }

    public void UpdateTrail(float currentTime, float deltaTime)
    {
    }
}
