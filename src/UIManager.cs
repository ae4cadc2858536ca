using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stack of panels. Each panel is loaded once from Resources under "UIPanel/" plus its type's
/// name and put under the Canvas, and again once its scene has gone.
/// </summary>
public class UIManager
{
    private static UIManager _instance = null;

    private Dictionary<UIPanelType, BasePanel> panels = new Dictionary<UIPanelType, BasePanel>();
    private Stack<BasePanel> panelStack = new Stack<BasePanel>();

    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIManager();
            }
            return _instance;
        }
    }

    public void PushPanel(UIPanelType type)
    {
        // Panels of an unloaded scene are gone from the stack too.
        while (panelStack.Count > 0 && panelStack.Peek() == null)
        {
            panelStack.Pop();
        }
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnPause();
        }
        BasePanel panel;
        if (!panels.TryGetValue(type, out panel) || panel == null)
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("UIPanel/" + type));
            go.transform.SetParent(GameObject.FindWithTag("Canvas").transform, false);
            panel = go.GetComponent<BasePanel>();
            panels[type] = panel;
        }
        panel.OnShow();
        panelStack.Push(panel);
    }

    public void PopPanel()
    {
        if (panelStack.Count == 0)
        {
            return;
        }
        panelStack.Pop().OnClose();
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnResume();
        }
    }
}
