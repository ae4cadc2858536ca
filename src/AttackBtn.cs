/*
 * Turns a click on the attached Button into an AtkBtnClick broadcast through EventsCenter.
 */
using UnityEngine;

public class AttackBtn : MonoBehaviour
{

    private void Awake()
    {
        this.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnAtkBtnClick);
    }

    public void OnAtkBtnClick()
    {
        EventsCenter.Broadcast(EventsType.AtkBtnClick);
    }
}
