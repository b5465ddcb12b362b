using UnityEngine;
using System;
using TMPro;
using I2.Loc;
using System.Collections.Generic;

using Newtonsoft.Json;
using System.Linq;

/// <summary>
/// Gem shop for cafe furniture. It builds one entry per item under the parent for its type and
/// switches between the furniture, Shopkin and Brireza tabs using a single index.
/// </summary>
public class CafeItemStorePanel : TabPanel 
{
    private Sprite sprite;


    [SerializeField] private CafeController cafeController = default;
    [SerializeField] private GameObject cafeItemPrefab = default;
    [SerializeField] private GameObject[] furnitureTabs = default;
    [SerializeField] private GameObject[] furnitureContent = default;
    [SerializeField] private TabPanelTab[] allTabs = default;
    [SerializeField] private Transform tablesParent = default;
    [SerializeField] private Transform chairsParent = default;
    [SerializeField] private Transform couchesParent = default;
    [SerializeField] private Transform armChairsParent = default;
    [SerializeField] private Transform coffeeTablesParent = default;
    [SerializeField] private Transform TVsParent = default;
    [SerializeField] private Transform rugsParent = default;
    [SerializeField] private Transform decorationsParent = default;


    public Sprite Sprite => sprite;

    /// <summary>
    /// Index values: 0 to 5 are furniture categories, 6 is the Shopkin tab, 7 is the Brireza tab,
    /// and -1 means nothing is selected.
    /// </summary>
    private int index = -1;
    public int Index { get => index; set => index = value; }

    const CafeObjectType DEFAULT_TYPE = CafeObjectType.Table;

    protected override void OnShow()
    {
        for(int i=0;i< furnitureContent.Length;i++)
        {
            furnitureContent[i].SetActive(false);
        }

        // Both branches set index to 0, so the panel always opens on the first furniture category.
        if (TutorialManager.Instance.IsTutorialActive)
        {
            index = 0;
            TabSelect();
        }
        else
        {
            index = 0;
            if (index > -1)
            {
                TabSelect();
            }
        }
        
        
    }

    /// <summary>
    /// Runs once, so the list is built from the items and statuses as they are at that moment;
    /// later purchases only change state inside each entry.
    /// </summary>
    private void Start()
    {

        List<CafeObject> cafeItems = Sort(cafeController.CafeItems);

        foreach (CafeObject cafeItem in cafeItems)
        {
            // A hidden item is listed only after the player owns it.
            if (cafeItem.IsHidden && cafeItem.OwnedStatus != CafeItemStatus.Owned) continue;

            GameObject uiCafeItem = null;

            switch (cafeItem.CafeObjectType)
            {
                case CafeObjectType.ArmChair:
                    uiCafeItem = Instantiate(cafeItemPrefab, armChairsParent);
                    break;
                case CafeObjectType.Chair:
                    uiCafeItem = Instantiate(cafeItemPrefab, chairsParent);
                    break;
                case CafeObjectType.CoffeeTable:
                    uiCafeItem = Instantiate(cafeItemPrefab, coffeeTablesParent);
                    break;
                case CafeObjectType.Couch:
                    uiCafeItem = Instantiate(cafeItemPrefab, couchesParent);
                    break;
                case CafeObjectType.Decoration:
                    uiCafeItem = Instantiate(cafeItemPrefab, decorationsParent);
                    break;
                case CafeObjectType.Rug:
                    uiCafeItem = Instantiate(cafeItemPrefab, rugsParent);
                    break;
                case CafeObjectType.Table:
                    uiCafeItem = Instantiate(cafeItemPrefab, tablesParent);
                    break;
                case CafeObjectType.TV:
                    uiCafeItem = Instantiate(cafeItemPrefab, TVsParent);
                    break;
                // Callarix and Brirezas get no entry in this list.
                case CafeObjectType.Shopkin:
                    continue;
                case CafeObjectType.Brireza:
                    continue;
            }

            if (uiCafeItem != null)
            {
                // Only table images load straight away; the other entries load their image when
                // they become enabled.
                uiCafeItem.GetComponent<CafeItemUI>().Initialise(cafeItem.ID, cafeItem.OwnedStatus, cafeItem.sprite_path,cafeItem.GemCost, cafeItem.LevelRequirement, cafeItem.CafeObjectType == CafeObjectType.Table);
            }
        }
    }
    /// <summary>
    /// Each OrderBy call starts a fresh sort but is stable, so the last key is the main one. The
    /// result is ordered by level, then by owned status, then by gem cost.
    /// </summary>
    private List<CafeObject> Sort(List<CafeObject> cafeObjects)
    {
        return cafeObjects
                .OrderBy(x => x.GemCost)
                .OrderBy(x => x.OwnedStatus)
                .OrderBy(x => x.LevelRequirement).ToList();
    }
    private void TabSelect()
    {
        if (index < 6)// When the index is between 0 till(5) indicate the index is assigned to one of the furniture tabs.
        {
            //Clicking the furniture tabs to open the furniture content of interest.
            allTabs[0].Button.OnClick();
            OpenFurnitureCategory(index);
        }
        else if (index == 6)// Indicated the index is assigned to the "Shopkin" section.
        {
            //Clicking the callarix tab to open the shopkin section.
            allTabs[1].Button.OnClick();
        }
        else if (index == 7)// Indicated the index is assigned to the "Brireza" section.
        {
            //Clicking the brirezas tab to open the brireza section.
            allTabs[2].Button.OnClick();
        }
    }
    public void OpenFurnitureCategory(int tabNumber)
    {
        for (int i = 0; i < furnitureContent.Length; i++)
        {
            furnitureContent[i].SetActive(tabNumber == i);//Activate(By Marking it True) the "Furniture Content" as well as its child items of interest as indicated with the (tabNumber),; and masking the others as False.
        }

        // Releases images from categories that were just switched off; each entry unloads its own
        // sprite when it is disabled.
        Resources.UnloadUnusedAssets();

        for (int i = 0; i < furnitureTabs.Length; i++)
        {
            // The tab for the open category is hidden and every other tab is shown.
            furnitureTabs[i].SetActive(tabNumber != i);//Mark as False the furniture tab selected according to (tabNumber) from the furnitureTabs list, and Mark as True both all the other Tabs".
        }
    }

    protected override void OnHide()
    {
        if (TutorialManager.Instance.IsTutorialActive)
        {
            // Tells the tutorial that the shop was closed.
            TutorialManager.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGetItemsPanelClosed);

        }
    }

}
