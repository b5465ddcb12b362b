/*
 * Collection filter panel with four scroll wheels: series, rarity, team and misc. Their selected
 * options serve as the filter values. Awake fills each wheel from ShopkinManager data and adds a
 * "default" entry labelled as showing all. Apply records the selections, notifies OnApplied
 * listeners and closes. Reset scrolls every wheel back to its default without applying.
 */
using I2.Loc;
using Callarix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyCollectionFilterPanel : Panel
{
    #region Variables

    [SerializeField]
    private BetterScrollWheel seriesWheel;
    [SerializeField]
    private BetterScrollWheel rarityWheel;
    [SerializeField]
    private BetterScrollWheel teamWheel;
    [SerializeField]
    private BetterScrollWheel miscWheel;

    /// <summary>
    /// The selections as of the last Apply, starting as the "default" key that every wheel is
    /// initialised with.
    /// </summary>
    private string lastSeries;
    private string lastRarity;
    private string lastTeam;
    private string lastMisc;

    #endregion

    public System.Action OnApplied;

    #region Getters

    public string Series
    {
        get { return seriesWheel.SelectedOption; }
    }
    public string Rarity
    {
        get { return rarityWheel.SelectedOption; }
    }
    public string Team
    {
        get { return teamWheel.SelectedOption; }
    }
    public string Misc
    {
        get { return miscWheel.SelectedOption; }
    }
    /// <summary>
    /// The non-short-circuit &amp; reads every wheel's flag; the result is true only when all four
    /// are initialised.
    /// </summary>
    public bool Initialised
    {
        get { return seriesWheel.Initialised & rarityWheel.Initialised & teamWheel.Initialised & miscWheel.Initialised; }
    }

    #endregion

    #region Class Methods

    private void Awake()
    {
        lastSeries = "default";
        lastRarity = "default";
        lastTeam = "default";
        lastMisc = "default";

        // A wheel is filled only if it is not yet initialised, so one that is already set up keeps
        // its entries. Seasons are sorted as numbers before being turned into strings, so 10, 2, 1
        // appear as "1", "2", "10".
        if (!seriesWheel.Initialised)
        {
            List<int> seasons = Singleton<MasterController>.Instance.ShopkinManager.GetSeasons();
            seasons.Sort();

            for (int i = 0; i < seasons.Count; i++)
            {
                seriesWheel.AddElement(seasons[i].ToString(), string.Empty);
            }

            seriesWheel.Initialise("default", ScriptLocalization.MyCollectionFilterPanel.AllSeries, false);
        }

        if (!rarityWheel.Initialised)
        {
            List<string> uniqueRarities = Singleton<MasterController>.Instance.ShopkinManager.GetRarities();
            Debug.Log("got rarities " + uniqueRarities.Count);
            foreach (string rarity in uniqueRarities)
            {
                // Spaces are stripped to form the key, so "Ultra Rare" looks up
                // "ShopkinDetailsPanel/UltraRare".
                string locKey = "ShopkinDetailsPanel/" + rarity.Replace(" ", string.Empty);
                rarityWheel.AddElement(rarity, LocalizationManager.GetTermTranslation(locKey));
            }

            rarityWheel.Initialise("default", ScriptLocalization.MyCollectionFilterPanel.AllRarities, false);
        }

        if (!teamWheel.Initialised)
        {
            List<string> teams = Singleton<MasterController>.Instance.ShopkinManager.GetTeams();

            Debug.Log("got teams " + teams.Count);
            foreach (string team in teams)
            {
                teamWheel.AddElement(team, LocalizationManager.GetTermTranslation("Team/" + team));
            }

            teamWheel.Initialise("default", ScriptLocalization.MyCollectionFilterPanel.AllTeams, false);
        }

        if (!miscWheel.Initialised)
        {
            miscWheel.AddElement("New", ScriptLocalization.MyCollectionPanel.New);
            miscWheel.AddElement("Seen", ScriptLocalization.FilterPanel.Seen);
            miscWheel.AddElement("Discovered", ScriptLocalization.FilterPanel.Discovered);
            miscWheel.AddElement("Undiscovered", ScriptLocalization.FilterPanel.Undiscovered);
            miscWheel.AddElement("Favorites", ScriptLocalization.FilterPanel.Favorites);
            miscWheel.Initialise("default", ScriptLocalization.MyCollectionFilterPanel.AllMisc, false);
        }
    }

    /// <summary>
    /// OnApplied runs before Close, while the wheels still report the applied selections through
    /// the getters.
    /// </summary>
    public void Apply()
    {
        lastRarity = Rarity;
        lastMisc = Misc;
        lastSeries = Series;
        lastTeam = Team;

        if (OnApplied != null) OnApplied();
        Close();
    }

    /// <summary>
    /// Only moves the wheels; the stored selections change only when Apply is called.
    /// </summary>
    public void Reset()
    {
        seriesWheel.ScrollToDefault();
        miscWheel.ScrollToDefault();
        rarityWheel.ScrollToDefault();
        teamWheel.ScrollToDefault();
    }

    #endregion


}
