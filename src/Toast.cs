/*
 * Shows one line of text on the canvas and hides it on the first frame after its time runs out; a
 * new message replaces the old one and restarts the clock.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message on the scene's canvas for 2 s. Made on first use in each scene.
/// </summary>
public class Toast : MonoBehaviour
{
    private static Toast _instance = null;

    private Text text;
    private float hideTime;

    public static Toast Instance
    {
        get
        {
            if (null == _instance)
            {
                GameObject go = new GameObject("Toast");
                // The toast is parented to the object tagged Canvas, which each scene's Stage
                // makes.
                go.transform.SetParent(GameObject.FindWithTag("Canvas").transform, false);
                _instance = go.AddComponent<Toast>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        text = gameObject.AddComponent<Text>();
        text.enabled = false;
    }

    void Update()
    {
        if (text.enabled && Time.time >= hideTime)
        {
            text.enabled = false;
        }
    }

    public void ShowToast(string info)
    {
        text.text = info;
        text.enabled = true;
        // A toast shown at 10 s hides on the first Update at or after 12 s.
        hideTime = Time.time + 2;
    }
}
