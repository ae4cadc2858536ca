using UnityEngine;

public enum UIPanelType
{
    MainMenu,
    Bag,
    Status,
    Skill
}

/// <summary>
/// A panel that UIManager stacks. Subclasses override what they need.
/// </summary>
public class BasePanel : MonoBehaviour
{
    public virtual void OnShow()
    {
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnClose()
    {
    }
}
