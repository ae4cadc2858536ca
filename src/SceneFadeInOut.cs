using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades to black, loads the requested scene asynchronously, then fades back in after loading.
/// </summary>
public class SceneFadeInOut : MonoBehaviour
{
    private Image _image;
    /// <summary>
    /// Static so the static DoChangeScene can compare against it. Each scene's Awake sets it to
    /// that scene's name.
    /// </summary>
    private static string sceneName = string.Empty;
    /// <summary>
    /// The current scene's fader. Each scene's Awake sets it.
    /// </summary>
    private static SceneFadeInOut Instance;
    private float fadeSpeed = 2;
    public float fadeTimer = 0f;
    public bool sceneStarting = false;
    public static bool sceneEnding = false;



    void Awake()
    {
        Instance = this;
        _image = GetComponent<Image>();
        sceneName = SceneManager.GetActiveScene().name;
        _image.enabled = false;
    }

    void Update()
    {
        if (sceneEnding)
        {
            EndScene();
        }
        else if (sceneStarting)
        {
            StartScene();
        }
    }

    /// <summary>
    /// Only sets flags. The fade and load run in Update on the active instance.
    /// </summary>
    public static void DoChangeScene(string mName)
    {
        if (sceneName == mName)
        {
            return;
        }
        sceneName = mName;
        sceneEnding = true;
    }

    // Fade Out
    private void FadeOut()
    {
        // fadeSpeed 2 means the lerp finishes in about 0.5 s. fadeTimer values above 1 clamp to
        // the end colour.
        fadeTimer += Time.deltaTime * fadeSpeed;
        _image.color = Color.Lerp(Color.black, Color.clear, fadeTimer);
    }

    // Bright ---> Black
    private void FadeIn()
    {
        fadeTimer += Time.deltaTime * fadeSpeed;
        _image.color = Color.Lerp(Color.clear, Color.black, fadeTimer);
    }

    //黑色到正常
    private void StartScene()
    {
        FadeOut();

        // Scene appears finish
        if (_image.color.a < 0.05f)
        {
            fadeTimer = 0f;
            _image.color = Color.clear;
            _image.enabled = false;
            sceneStarting = false;
            sceneEnding = false;
        }
    }

    //正常到黑色
    public void EndScene()
    {
        //开启图片渲染,从正常偏掉到黑
        _image.enabled = true;
        FadeIn();
        // The loading text appears while alpha is between 0.9 and 0.96, just before the load
        // starts.
        if (_image.color.a >= 0.9f)
        {
            if (_image.color.a <= 0.96)
            {
                transform.Find("LoadText").gameObject.SetActive(true);
            }
        }

        // The 0.96 threshold is reached when fadeTimer passes 0.96, about 0.48 s. Resetting
        // fadeTimer to 0 lets the fade-in start from black.
        if (_image.color.a > 0.96f)
        {

            //从偏黑渐变到全黑之后,开启异步操作,动画播放到全黑的时即加载场景
            _image.color = Color.black;
            fadeTimer = 0;
            sceneEnding = false;
            AsyncOperation aop = SceneManager.LoadSceneAsync(sceneName);
            aop.completed += (operation) =>
            {
                // sceneStarting is set only when loading completes. Until then the screen stays
                // black. This fader went with its scene, so the new scene's one shows black and
                // fades in.
                Instance._image.enabled = true;
                Instance.sceneStarting = true;
                Instance.transform.Find("LoadText").gameObject.SetActive(false);
            };
        }
    }
}
