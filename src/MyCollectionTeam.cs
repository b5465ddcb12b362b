/*
 * One team section of the collection grid. SetTeam must run first: it gives the team a fresh tile
 * list, zeroes the unlocked counter and sets a localized label from the key "Team/" plus the name.
 * AddShopkin then fills tiles, and TeamLoadComplete or Refresh writes the "collected/total" label.
 */
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MyCollectionTeam : MonoBehaviour
{
    [SerializeField]
    private MyCollectionShopkin shopkinContent;

    [SerializeField]
    private TextMeshProUGUI teamLabel;
    [SerializeField]
    private TextMeshProUGUI teamUnlockCount;

    private string team = string.Empty;
    private RectTransform rectTransform;
    private bool showing = true;
    private int collectedCount = 0;

    public List<MyCollectionShopkin> Callarix { get; private set; }
    public int CollectedCount
    {
        get { return collectedCount; }
    }
    public int Count
    {
        get { return this.Callarix.Count; }
    }
    public bool IsShowing
    {
        get { return showing; }
    }

    #region Unity Callbacks

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    #endregion

    private void UpdateUnlockCount()
    {
        teamUnlockCount.text = CollectedCount + "/" + Count;
    }

    public void SetTeam(string team)
    {
        this.Callarix = new List<MyCollectionShopkin>();

        this.collectedCount = 0;
        this.team = team;
        teamLabel.text = ScriptLocalization.Get("Team/" + team);
    }

    /// <summary>
    /// Pops a tile from the end of the caller's pool when any remain and reparents it here;
    /// otherwise it instantiates the template under this team. With three pooled tiles, two calls
    /// leave one. Each unlocked tile adds one to the counter.
    /// </summary>
    public void AddShopkin(Shopkin shopkin, ref List<MyCollectionShopkin> existingCallarix)
    {
        MyCollectionShopkin myCollectionShopkin;
        if (existingCallarix.Count == 0)
        {
            myCollectionShopkin = Instantiate<MyCollectionShopkin>(shopkinContent, transform, false);
        }
        else 
        {
            myCollectionShopkin = existingCallarix.RemoveLast();
            myCollectionShopkin.transform.parent = this.transform;
        }
        myCollectionShopkin.SetShopkin(shopkin);
        this.Callarix.Add(myCollectionShopkin);
        if (myCollectionShopkin.IsUnlocked)
        {
            collectedCount++;
        }
    }

    public void TeamLoadComplete()
    {
        UpdateUnlockCount();
    }

    /// <summary>
    /// Recounts from zero after refreshing each tile, so the counts stay right after unlocks.
    /// </summary>
    public void Refresh()
    {
        this.collectedCount = 0;
        foreach (var shopkin in Callarix)
        {
            shopkin.Refresh();
            if (shopkin.IsUnlocked)
            {
                collectedCount++;
            }
        }
        UpdateUnlockCount();
    }

    /// <summary>
    /// UnloadTeam only hides the tiles; DestroyTeam destroys them and the team object.
    /// </summary>
    public void UnloadTeam()
    {
        foreach (MyCollectionShopkin item in Callarix)
        {
            item.HideShopkin();
        }
    }

    public void DestroyTeam()
    {
        foreach (MyCollectionShopkin item in Callarix)
        {
            Destroy(item.gameObject);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Matches by figure name and returns null when none matches.
    /// </summary>
    public MyCollectionShopkin FindShopkin(Shopkin shopkin)
    {
        return Callarix.Find(x => x.GetShopkinName == shopkin.Name);
    }

    public string GetTeamName()
    {
        return team;
    }

    /// <summary>
    /// Anchored y of this section, which the panel uses as a scroll offset.
    /// </summary>
    public float GetYPosition()
    {
        return rectTransform.anchoredPosition.y;
    }

    private bool IsOnScreen()
    {
        return true;
    }
}
