using System;
using UnityEngine;

/// <summary>
/// One tier of a trophy; rows sharing a TrophyID make up one trophy.
/// </summary>
[Serializable]
public class TrophiesData
{ 
    [SerializeField]
    private string trophyID;
    /// <summary>
    /// The value associated with a key located in a row.
    /// </summary>
    [SerializeField]
    private string description;
    /// <summary>The value associated with a key located in a row. </summary>
    [SerializeField]
    private string shortDescription;
    /// <summary>The value associated with a key located in a row. </summary>
    [SerializeField]
    private ObjectiveType objectiveType ;
    /// <summary>The value associated with a key located in a row. </summary>
    [SerializeField]
    private Scenes scenes ;
    /// <summary>The value associated with a key located in a row. </summary>
    [SerializeField]
    private TrophyTierType trophyTierType ;
    /// <summary>The value associated with a key located in a row. </summary>
    [SerializeField]
    private ObjectiveResetType objectiveResetType ;
    /// <summary>The value associated with a key located in a row. </summary>
    [SerializeField]
    private ObjectiveCardinality objectiveCardinality ;
    /// <summary>The value associated with a key located in a row. </summary>
    [SerializeField]
    private int requirement;
    /// <summary>The value associated with a key located in a row. </summary>
    [SerializeField]
    private bool isMystery;

    public string TrophyID { get { return trophyID; } set { trophyID = value; } }
    public string Description { get { return description; } set { description = value; } }
    public string ShortDescription { get { return shortDescription; } set { shortDescription = value; } }
    public ObjectiveType ObjectiveType { get { return objectiveType; } set { objectiveType = value; } }
    public Scenes Scenes { get { return scenes; } set { scenes = value; } }
    public TrophyTierType TrophyTierType { get { return trophyTierType; } set { trophyTierType = value; } }
    public ObjectiveResetType ObjectiveResetType { get { return objectiveResetType; } set { objectiveResetType = value; } }
    public ObjectiveCardinality ObjectiveCardinality { get { return objectiveCardinality; } set { objectiveCardinality = value; } }
    public int Requirement { get { return requirement; } set { requirement = value; } }
    public bool IsMystery { get { return isMystery; } set { isMystery = value; } }

    /// <summary>
    /// Reward, gems, for this trophy.
    /// </summary>
    public int GemReward
    {
        get
        {
            // Bronze 5, silver 10, gold 20, ultimate 30 gems; any other tier pays as bronze.
            switch (this.TrophyTierType)
            {
                case TrophyTierType.Bronze:
                default:
                    return 5;
                case TrophyTierType.Silver:
                    return 10;
                case TrophyTierType.Gold:
                    return 20;
                case TrophyTierType.Ultimate:
                    return 30;
            }
        }
    }
}
