/*
 * Defines one row of level progression data, and a ScriptableObject asset holding an array of such
 * rows. Each row holds a level, the experience required, and gem, furniture, coin and key rewards.
 * The asset can be enumerated directly with foreach or LINQ. OnEnable replaces a null array with
 * an empty one, so enumeration right after load does not start on null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TorvaRa;

[Serializable]
public class LevellingData
{
    [SerializeField] private int level;
    [SerializeField] private int experienceRequired;
    [SerializeField] private int gemsReward;
    [SerializeField] private int furnitureReward;
    [SerializeField] private int coinReward;
    [SerializeField] private int keyReward;

    public int Level { get { return level; } set {  level = value; } }
    public int ExperienceRequired { get { return experienceRequired; } set { experienceRequired = value; } }
    public int GemsReward { get { return gemsReward; } set { gemsReward = value; } }
    public int FurnitureReward { get { return furnitureReward; } set { furnitureReward = value; } }
    public int CoinReward { get { return coinReward; } set { coinReward = value; } }
    public int KeyReward { get { return keyReward; } set { keyReward = value; } }
}

[Serializable]
public class Levelling : ScriptableObject, System.Collections.Generic.IEnumerable<LevellingData>
{
    public LevellingData[] dataArray;
    [HideInInspector, SerializeField] public string SheetName = string.Empty;
    [SerializeField, HideInInspector] public string WorksheetName = string.Empty;

    /// <summary>
    /// Runs when the asset loads, so the enumerators below have an array to walk even for a new
    /// asset.
    /// </summary>
    private void OnEnable()
    {
        if (dataArray == null)
        {
            dataArray = new LevellingData[0];
        }
    }

    public IEnumerator<LevellingData> GetEnumerator()
    {
        return ((IEnumerable<LevellingData>)dataArray).GetEnumerator();
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        return dataArray.GetEnumerator();
    }
}
