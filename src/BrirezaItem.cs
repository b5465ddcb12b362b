using UnityEngine;

/// <summary>
/// Editor-set catalogue entry for a character; its type is always Brireza, so it has no type field.
/// </summary>
public class BrirezaItem : MonoBehaviour
{
    [SerializeField]
    private string brirezaID;

    [SerializeField]
    private string brirezaName;

    [SerializeField]
    private Sprite sprite;

    [SerializeField]
    private int levelRequirement;

    [SerializeField]
    private int gemCost;

    public string BrirezaID
    {
        get { return brirezaID; }
    }

    public string BrirezaName
    {
        get { return brirezaName; }
    }

    public CafeObjectType BrirezaType
    {
        get { return CafeObjectType.Brireza; }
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
