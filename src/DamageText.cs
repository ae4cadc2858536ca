using System.Collections;
using UnityEngine;

/// <summary>
/// On the pooled damage number: gives its object back to GameObjectPool a second after it shows.
/// </summary>
public class DamageText : MonoBehaviour
{
    public float showTime = 1;

    void OnEnable()
    {
        StartCoroutine(Recycle());
    }

    IEnumerator Recycle()
    {
        yield return new WaitForSeconds(showTime);
        GameObjectPool.Instance.RecycleObj(gameObject);
    }
}
