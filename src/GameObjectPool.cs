/*
 * Reuses objects by name. GetObj hands out a parked instance when one exists; otherwise it
 * instantiates the prefab loaded from Resources under "Pools/" and caches that prefab. RecycleObj
 * deactivates an object and parks it under its name. ClearPool destroys the parked objects but
 * keeps the lists and the prefab cache. Both methods key on the object's name, so that name must
 * stay equal to the requested key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏对象池
/// </summary>
public class GameObjectPool : MonoBehaviour
{
    private static GameObjectPool _instance;
    //对象池，存储各属性
    private Dictionary<string, List<GameObject>> pool;
    //缓存池，对加载过的预设体进行缓存
    private Dictionary<string, GameObject> prefabs;

    private GameObjectPool()
    {
        pool = new Dictionary<string, List<GameObject>>();
        prefabs = new Dictionary<string, GameObject>();
    }

    public static GameObjectPool Instance
    {
        get
        {
            if (ReferenceEquals(_instance, null))
            {
                Debug.Log("new了新的");
                _instance = new GameObjectPool();
            }
            return _instance;
        }
    }
    /// <summary>
    /// 获取物体
    /// </summary>
    /// <param name="objName"></param>
    public GameObject GetObj(string objName)
    {
        GameObject obj = null;
        //池子里有的话，要复用
        if (pool.ContainsKey(objName) && pool[objName].Count > 0)
        {
            // Takes the first parked object and reactivates it before removing it from its list,
            // so the lists hold only inactive objects.
            obj = pool[objName][0];
            obj.SetActive(true);
            pool[objName].Remove(obj);
            return obj;
        }
        //池子里没有的话，就要实例化一个，实例化之前要Load过来
        GameObject prefab = null;
        if (prefabs.ContainsKey(objName))
        {
            prefab = prefabs[objName];
        }
        else
        {
            prefab = Resources.Load<GameObject>("Pools/" + objName);
            prefabs.Add(objName, prefab);
        }
        obj = GameObject.Instantiate(prefab);
        // Without this the clone would carry Unity's "(Clone)" suffix, and RecycleObj would file
        // it under a different key from the one GetObj looks up.
        obj.name = objName;
        return obj;
    }
    /// <summary>
    /// 回收物体
    /// </summary>
    /// <param name="obj"></param>
    public void RecycleObj(GameObject obj)
    {
        obj.SetActive(false);
        //池子里有
        if (pool.ContainsKey(obj.name))
        {
            pool[obj.name].Add(obj);
        }
        //池子里没有
        else
        {
            pool.Add(obj.name, new List<GameObject>() { obj });
        }
    }
    /// <summary>
    /// 清空对象池
    /// </summary>
    public void ClearPool()
    {
        Debug.Log("回收池");

        foreach (KeyValuePair<string, List<GameObject>> item in pool)
        {
            foreach (GameObject obj in item.Value)
            {
                GameObject.DestroyImmediate(obj);
            }
            item.Value.Clear();
        }
    }
}
