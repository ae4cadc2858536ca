using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// On-screen stick. MoveInput is the drag's offset from the centre over the radius, so each axis
/// stays within -1..1, and zero after release.
/// </summary>
public class Joystick : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public float radius = 100;
    public AlphaControll alphaControll = new AlphaControll();

    private Image image;
    private Vector2 offset;

    void Awake()
    {
        image = GetComponent<Image>();
        SetAlpha(alphaControll.idleAlpha);
    }

    public Vector3 MoveInput()
    {
        return new Vector3(offset.x / radius, 0, offset.y / radius);
    }

    public void OnDrag(PointerEventData eventData)
    {
        offset = Vector2.ClampMagnitude(eventData.position - (Vector2)transform.position, radius);
        SetAlpha(alphaControll.pressedAlpha);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        offset = Vector2.zero;
        SetAlpha(alphaControll.idleAlpha);
    }

    void SetAlpha(float alpha)
    {
        Color c = image.color;
        c.a = alpha;
        image.color = c;
    }
}
