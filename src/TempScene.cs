using UnityEngine;

/// <summary>
/// TempScene's script: Replay passes through TempScene, which brings back the level it left.
/// </summary>
public class TempScene : MonoBehaviour
{
    void Start()
    {
        SceneFadeInOut.DoChangeScene(DataManager.curLevelScene);
    }
}
