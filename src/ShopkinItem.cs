/*
 * Editor-set catalogue entry for a character: ID, display name, prefab, cafe object type, sprite,
 * level requirement and gem cost, each exposed through a read-only property.
 */
using UnityEngine;

public class ShopkinItem : MonoBehaviour
{
    [SerializeField]
    private string shopkinID;

    [SerializeField]
    private string shopkinName;

    [SerializeField]
    private GameObject shopkinPrefab;

    /// <summary>
    /// Unlike BrirezaItem, the type here is chosen per item in the editor.
    /// </summary>
    [SerializeField]
    private CafeObjectType brirezaType;

    [SerializeField]
    private Sprite sprite;

    [SerializeField]
    private int levelRequirement;

    [SerializeField]
    private int gemCost;

    public string ShopkinID
    {
        get { return shopkinID; }
    }

    public string ShopkinName
    {
        get { return shopkinName; }
    }

    public GameObject ShopkinPrefab
    {
        get { return shopkinPrefab; }
    }

    /// <summary>
    /// Returns the brirezaType field; the property and field names differ, but both refer to the
    /// same value set in the editor.
    /// </summary>
    public CafeObjectType ShopkinType
    {
        get { return brirezaType; }
    }

    public Sprite Sprite
    {
        get { return sprite; }
    }
    
    public int LevelRequirement
    {
        get { return levelRequirement; }
    }

    public int GemCost
    {
        get { return gemCost; }
    }
}
