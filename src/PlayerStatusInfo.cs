/*
 * Lazily created single instance holding the attack value, which is 100 by default, made on first
 * Instance access.
 */
using UnityEngine;
/// <summary>
/// 游戏中得到奖励的属性信息
/// </summary>
public class PlayerStatusInfo
{
    //属性：攻击
    public int Attack = 100;
    private static PlayerStatusInfo _instance = null;

    public static PlayerStatusInfo Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerStatusInfo();
            }
            return _instance;
        }
    }
}
