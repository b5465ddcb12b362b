/*
 * One piece of cafe furniture, as a data asset under Resources/Cafe/<FurnitureID>: the prefab placed
 * in the cafe, its name and type, the Resources path of its shop picture, and what it takes to buy
 * (player level and gems). Hidden items stay out of the shop until owned.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FurnitureItem", menuName = "Callarix/FurnitureItem", order = 1)]
public class FurnitureItem : ScriptableObject
{
    public GameObject FurniturePrefab;
    public string FurnitureID;
    public string FurnitureName;
    public bool IsHidden;
    public CafeObjectType FurnitureType;
    /// <summary>
    /// Resources path of the picture, loaded when the item is shown.
    /// </summary>
    public string Sprite;
    public int LevelRequirement;
    public int GemCost;
}
