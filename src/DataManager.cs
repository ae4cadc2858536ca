/// <summary>
/// Static state shared across scenes: selections, currencies, potion counts and the current level
/// scene.
/// </summary>
public class DataManager
{
    public static string selectPlayerName = "Player_Sword";

    public static int goldNum = 1000;

    public static string curLevelScene = string.Empty;

    public static int selectSwordIndex;

    public static int dimandNum;

    public static int smallDrugNum;

    public static int bigDrugNum;

}
