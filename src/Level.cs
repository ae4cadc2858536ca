/*
 * JsonUtility fills these data shapes in Deseriallizer.ParseJson, so the field names must match
 * the JSON keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LevelEntity
{
    public int[] pos;
    public int enemyType;
    public int enemyNum;
}
[Serializable]
public class Levels
{
    public List<LevelEntity> levelList;
}
