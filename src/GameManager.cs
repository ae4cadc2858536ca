using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One in each level scene. Start pushes the HUD, makes the player and the enemies that the
/// level's JSON lists; control waits for the opening dialogue.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum CameraState
    {
        Follow
    }

    public enum PlayerState
    {
        Idle,
        Move,
        Death
    }

    public static GameManager Instance;

    public bool canControl = false;
    public bool playerAlive = true;
    public bool wined;
    public GameObject player;
    public int killedNum;

    private int enemyNum;
    private bool winChecked;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The pooled damage numbers went with the last level's canvas.
        GameObjectPool.Instance.ClearPool();
        UIManager.Instance.PushPanel(UIPanelType.MainMenu);
        player = Instantiate(Resources.Load<GameObject>("Prefab/" + DataManager.selectPlayerName));
        CameraController.Instance.ResetFollowCamera(player.transform);
        Levels levels = Deseriallizer.Instance.ParseJson(SceneManager.GetActiveScene().name);
        foreach (LevelEntity entity in levels.levelList)
        {
            for (int i = 0; i < entity.enemyNum; i++)
            {
                GameObject enemy = Instantiate(Resources.Load<GameObject>("Prefab/Enemy" + entity.enemyType));
                enemy.transform.position = new Vector3(entity.pos[0], entity.pos[1], entity.pos[2]);
                enemyNum++;
            }
        }
    }

    void Update()
    {
        if (player && CameraController.Instance.GetState() == CameraState.Follow)
        {
            CameraController.Instance.FollowTarget(player.transform);
        }
        // Won once, when every enemy made has died.
        if (!winChecked && killedNum >= enemyNum)
        {
            winChecked = true;
            wined = true;
        }
    }
}
