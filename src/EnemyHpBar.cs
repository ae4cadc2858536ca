/*
 * Keeps a screen-space bar over its owner's head each frame, filled by life over 1000, the default
 * starting life, so life 250 fills a quarter. The bar destroys itself once life reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHpBar : MonoBehaviour
{
    private Image bar;

    public EnemyCommon m_Owner;

    void Start()
    {
        // The fill image is expected as the first child.
        bar = transform.GetChild(0).GetComponent<Image>();
    }

    void Update()
    {
        RefreshHpGauge();
    }

    public void RefreshHpGauge()
    {
        RectTransform UIPos = transform as RectTransform;
        Vector2 temp = Camera.main.WorldToViewportPoint(m_Owner.transform.position + m_Owner.transform.up * m_Owner.nav.height);
        Vector2 fixPosition = new Vector2(temp.x - 0.5f, temp.y - 0.5f);
        Vector2 pos = new Vector2(fixPosition.x * Screen.width, fixPosition.y * Screen.height);
        UIPos.anchoredPosition = pos;
        float maxLife = 1000;
        float life = m_Owner.life;
        bar.fillAmount = life / maxLife;
        if (life <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
