using UnityEngine;

public enum UIPanelType
{
    MainMenu,
    Bag,
    Status,
    Skill
}

/// <summary>
/// A panel that UIManager stacks. By default it shows when pushed and hides when popped;
/// subclasses override what they need.
/// </summary>
public class BasePanel : MonoBehaviour
{
    public virtual void OnShow()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnClose()
    {
        gameObject.SetActive(false);
    }
}
