/// <summary>
/// The player's health, kept across scenes. It starts at 1000 and never heals above it.
/// </summary>
public class PlayerStatusManager
{
    private static PlayerStatusManager _instance = null;

    public float hp = 1000;
    private float maxHp = 1000;

    public static PlayerStatusManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerStatusManager();
            }
            return _instance;
        }
    }

    public void ReduceHp(int num)
    {
        hp -= num;
    }

    public void AddHp(int num)
    {
        hp = hp + num > maxHp ? maxHp : hp + num;
    }

    public void ReSet()
    {
        hp = maxHp;
    }
}
