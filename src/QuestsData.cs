/*
 * Stores one quest definition in serialized private fields exposed through read-write properties.
 * The fields hold a description, the objective settings, a scene, gem and key rewards and an array
 * of tier values. The ID is not stored but is composed from the scene name, the objective type
 * name and the reset type's integer value.
 */
using System;
using UnityEngine;

[Serializable]
public class QuestsData
{
    [SerializeField] private string description;
    [SerializeField] private ObjectiveType objectiveType;
    [SerializeField] private Scenes scenes;
    [SerializeField] private ObjectiveCategory objectiveCategory;
    [SerializeField] private ObjectiveResetType objectiveResetType;
    [SerializeField] private ObjectiveCardinality objectiveCardinality;
    [SerializeField] private ObjectiveCondition objectiveCondition;
    [SerializeField] private int gemReward;
    [SerializeField] private int keys;
    /// <summary>
    /// Starts as an empty array, so a new row has no tiers rather than null; the setter can still
    /// assign null.
    /// </summary>
    [SerializeField] private int[] tiers = new int[0];

    /// <summary>
    /// Example: scene X, objective type Y and a reset type with value 1 give "X-Y-1". Rows that
    /// differ only in other fields share an ID.
    /// </summary>
    public string ID { get { return string.Format("{0}-{1}-{2}", scenes.ToString(), objectiveType.ToString(), (int)objectiveResetType); } }
    public string Description { get { return description; } set { description = value; } }
    public ObjectiveType ObjectiveType { get { return objectiveType; } set { objectiveType = value; } }
    public Scenes Scenes { get { return scenes; } set { scenes = value; } }
    public ObjectiveCategory ObjectiveCategory { get { return objectiveCategory; } set { objectiveCategory = value; } }
    public ObjectiveResetType ObjectiveResetType { get { return objectiveResetType; } set { objectiveResetType = value; } }
    public ObjectiveCardinality ObjectiveCardinality { get { return objectiveCardinality; } set { objectiveCardinality = value; } }
    public ObjectiveCondition ObjectiveCondition { get { return objectiveCondition; } set { objectiveCondition = value; } }
    public int[] Tiers { get { return tiers; } set { tiers = value; } }
    public int GemReward { get { return gemReward; } set { gemReward = value; } }
    public int Keys { get { return keys; } set { keys = value; } }
    
}
