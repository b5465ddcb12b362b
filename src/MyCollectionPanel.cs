/*
 * Shows the player's collection as pages of team sections. Awake, filter changes and page turns
 * all go through UpdateCollection, which shows a loading popup. It then either rebuilds the pages
 * or only redraws the current one. LoadCollection applies the filter panel's choices, and
 * LoadCollectionWithFilter groups figures by team and packs the teams into pages. DrawPage reuses
 * team and figure objects from two pools to draw the page at pageIndex. The collectionIsLoading
 * flag is shared with the scrolling coroutines, which wait for it to clear before they read layout
 * positions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MyCollectionPanel : Panel
{
    [Header("My Collection Panel Data")]
    [SerializeField]
    private MyCollectionFilterPanel filterPanel;
    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    private Scrollbar scrollBar;
    [SerializeField]
    private MyCollectionTeam teamContainer;
    [SerializeField]
    private Transform content;
    [SerializeField]
    private TextMeshProUGUI totalCollectedCount;
    [SerializeField]
    private TextMeshProUGUI myCallarixTitle;

    /// <summary>
    /// Team views on the current page; DrawPage returns them to pooledTeams before drawing, and
    /// UnloadList destroys them.
    /// </summary>
    private List<MyCollectionTeam> teams;
    private bool isDefault = true;

    /// <summary>
    /// Index into pages; it is reset to 0 on every rebuild and clamped by NextPage and
    /// PreviousPage.
    /// </summary>
    private int pageIndex;
    private List<CollectionPage> pages;

    private bool showingNew = false;
    private bool showingFavs = false;

    /// <summary>
    /// True while a page is being built; ScrollToRectIE and ScrollToShopkinIE poll it before
    /// moving.
    /// </summary>
    public bool collectionIsLoading = false;
    /// <summary>
    /// Figure tiles and team views not placed on the current page, kept for reuse by DrawPage and
    /// MyCollectionTeam.AddShopkin.
    /// </summary>
    private List<MyCollectionShopkin> pooledCallarix;
    private List<MyCollectionTeam> pooledTeams;

    public ShopkinDetailsPanel DetailsPanel
    {
        get {
            return detailsPanel;
        }
    }

    #region Unity Callbacks

    protected override void Awake()
    {
        base.Awake();

        // Every applied filter triggers a full reload through OnApplied.
        filterPanel.OnApplied += OnApplied;

        teams = new List<MyCollectionTeam>();
        this.pooledCallarix = new List<MyCollectionShopkin>();
        this.pooledTeams = new List<MyCollectionTeam>();

        PanelManager.Instance.GetPanel<HUDPanel>().ShowButtons();
        UpdateName();
        // Starts the first load, which builds the pages and draws page 0.
        UpdateCollectionStart();
    }

    public override void Close()
    {
        // Hides each team's figures and destroys the team views before the base close.
        UnloadList();
        base.Close();
    }

    private void Update()
    {
    }

    #endregion

    public void LoadVIPCodePanel()
    {
        PanelManager.Instance.GetPanel<EnterVIPanel>().ShowPanel(false);
    }

    public void LoadEnterNamePanel()
    {
        // Passes UpdateName and UpdateList as callbacks, so a new name refreshes the title and the
        // team counts.
        PanelManager.Instance.GetPanel<EnterNamePanel>().Show(UpdateName, UpdateList);
    }

    #region Filtering

    void OnApplied()
    {
        UpdateCollectionStart(true);
    }

    private void UpdateCollectionStart(bool reloadCollection = true)
    {
        StartCoroutine(UpdateCollection(reloadCollection));
    }

    private void LoadCollectionWithFilter(List<Shopkin> filteredCallarix)
    {
        // Get all the teams from current collection of callarix.
        List<CollectionTeam> allTeams = new List<CollectionTeam>();
        // A team is created the first time one of its figures appears, so team order follows
        // figure order; figures in teams A, B, A give A with two figures and B with one.
        foreach (Shopkin shopkin in filteredCallarix)
        {
            if (!allTeams.Exists(t => t.Name == shopkin.Team))
            {
                CollectionTeam team = new CollectionTeam(shopkin.Team, null);
                allTeams.Add(team);
            }
            allTeams.Single(t => t.Name == shopkin.Team).AddShopkin(shopkin);
        }
        this.pages = new List<CollectionPage>();
        int countCheck = 0;
        this.pages.Add(new CollectionPage());
        foreach (CollectionTeam team in allTeams)
        {
            // A new page starts when the current page already holds figures and this team would
            // push it past 75. Teams of 40, 30 and 20 give pages of 70 and 20. A team of 90 on an
            // empty page still goes in whole, because teams are never split.
            if (countCheck > 0 && countCheck + team.Callarix.Count > 75)
            {
                this.pages.Add(new CollectionPage());
                countCheck = 0;
            }
            this.pages[this.pages.Count - 1].AddTeam(team);
            countCheck += team.Callarix.Count;
        }

        Debug.Log("Num Teams: " + allTeams.Count + " | Num Pages: " + this.pages.Count);
        PanelManager.Instance.HidePanel<SceneTransitionPanel>();

        // The counter shows unlocked over total for the whole collection, not for the filtered
        // list.
        totalCollectedCount.text = MasterController.Instance.ShopkinManager.GetShopkinUnlockCount() + "/" + MasterController.Instance.ShopkinManager.GetShopkinCount();

        collectionIsLoading = false;

        // Any rebuild returns to the first page before drawing.
        this.pageIndex = 0;


        Debug.Log("Page Count: " + this.pages.Count);
        // SetNumPages also selects dot 0; DrawPage then selects the dot for pageIndex.
        this.pageControls.SetNumPages(this.pages.Count);
        MasterController.Instance.ShopkinManager.SaveSeenCallarix();
        // Show the first page.
        DrawPage();
    }

    private void LoadCollection()
    {
        showingNew = false;
        showingFavs = false;
        collectionIsLoading = true;
        isDefault = false;
        // The value "default" in a filter field means that category is not filtered.
        bool filterByTeam = !string.Equals(filterPanel.Team, "default");
        bool filterByRarity = !string.Equals(filterPanel.Rarity, "default");
        bool filterBySeries = !string.Equals(filterPanel.Series, "default");
        bool filterByMisc = !string.Equals(filterPanel.Misc, "default");

        Debug.Log("Filtering with: " + 
                  (filterByTeam ? filterPanel.Team : string.Empty) + " " +
                  (filterByRarity ? filterPanel.Rarity : string.Empty) + " " +
                  (filterBySeries ? filterPanel.Series : string.Empty) + " " +
                  (filterByMisc ? filterPanel.Misc : string.Empty));

        List<Shopkin> callarix = MasterController.Instance.ShopkinManager.GetCallarix();
        // Team, rarity and series filters are combined with AND. The series value is parsed as an
        // integer season for each figure, so a non-numeric value makes int.Parse throw a
        // FormatException.
        List<Shopkin> filteredCallarix = callarix.Where(s => 
            (!filterByTeam || s.Team == this.filterPanel.Team) &&
            (!filterByRarity || s.Rarity == this.filterPanel.Rarity) &&
            (!filterBySeries || s.Season == int.Parse(this.filterPanel.Series))).ToList();

        isDefault = callarix == filteredCallarix;

        // Make further filtration on callarix collected.
        if (filterByMisc)
        {
            // Misc values are matched exactly; any other value leaves the list as it is.
            if (string.Equals(filterPanel.Misc, "Discovered"))
            {
                filteredCallarix = filteredCallarix.Where(s => { return MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0; }).ToList();
            }
            else if (string.Equals(filterPanel.Misc, "Undiscovered"))
            {
                filteredCallarix = filteredCallarix.Where(s => { return MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(s) == 0; }).ToList();
            }
            else if (string.Equals(filterPanel.Misc, "Favorites"))
            {
                filteredCallarix = filteredCallarix.Where(s => { return MasterController.Instance.ShopkinManager.IsShopkinFavourited(s); }).ToList();
            }
            else if (string.Equals(filterPanel.Misc, "New"))
            {
                // "New" keeps figures flagged new that have been unlocked at least once; "Seen"
                // below keeps unlocked figures no longer flagged new.
                filteredCallarix = filteredCallarix.Where(s => { return MasterController.Instance.ShopkinManager.IsShopkinNew(s) && 
                                                                        MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0; }).ToList();
            }
            else if (string.Equals(filterPanel.Misc, "Seen"))
            {
                filteredCallarix = filteredCallarix.Where(s => { return !MasterController.Instance.ShopkinManager.IsShopkinNew(s) && 
                                                                        MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0; }).ToList();
            }
        }

        LoadCollectionWithFilter(filteredCallarix);
    }

    #endregion

    #region Collection Page Handlers

    public void FilterPressed()
    {
        filterPanel.Show();
    }

    /// <summary>
    /// Waits until the filter panel reports it is initialised and hides it. One frame later it
    /// moves the panel to initialPosition, and one frame after that it shows it again.
    /// </summary>
    private IEnumerator WaitForFilterPanel(Vector3 initialPosition)
    {
        Debug.Log("waiting");
        while (!filterPanel.Initialised) yield return null;
        Debug.Log("done");
        filterPanel.Hide(true);
        yield return null;
        filterPanel.transform.position = initialPosition;
        yield return null;
        filterPanel.Show();
    }

    /// <summary>
    /// Shows the loading popup and waits for the end of the frame before the synchronous load, then
    /// waits again before hiding it. With reloadCollection false only the current page is redrawn
    /// from the existing pages.
    /// </summary>
    private IEnumerator UpdateCollection(bool reloadCollection = true)
    {
        LoadingPopupPanel panel = PanelManager.Instance.GetPanel<LoadingPopupPanel>();
        panel.Show(ScriptLocalization.LoadingPopup_Message.Generic);
        yield return new WaitForEndOfFrame();
        if (reloadCollection) LoadCollection();
        else DrawPage();
        yield return new WaitForEndOfFrame();
        PanelManager.Instance.HidePanel<LoadingPopupPanel>();
    }

    #endregion

    #region Optimisations

    public void ShowFavs()
    {
        // Repeated presses while favourites are shown do nothing; ShowNew and Clear run again
        // because their flags are cleared here.
        if (showingFavs)
        {
            return;
        }
        showingFavs = true;
        showingNew = false;
        isDefault = false;
        LoadCollectionWithFilter(MasterController.Instance.ShopkinManager.GetCallarix().Where(s => (MasterController.Instance.ShopkinManager.IsShopkinFavourited(s))).ToList());
    }

    public void ShowNew()
    {
        if (showingNew)
        {
            return;
        }
        // Keeps figures flagged new that have been unlocked at least once, the same rule as the
        // "New" misc filter.
        LoadCollectionWithFilter(MasterController.Instance.ShopkinManager.GetCallarix().Where(s => (MasterController.Instance.ShopkinManager.IsShopkinNew(s) && 
                                          MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0)).ToList());
        showingNew = true;
        showingFavs = false;
        isDefault = false;
    }

    public void Clear()
    {
        // Skips the reload when the full collection is already shown; otherwise it rebuilds the
        // pages from every figure with no filter.
        if (isDefault)
        {
            return;
        }
        LoadCollectionWithFilter(MasterController.Instance.ShopkinManager.GetCallarix());
        isDefault = true;
        showingFavs = false;
        showingNew = false;
    }

    #endregion

    #region Page Controls
    private void DrawPage()
    {
        this.collectionIsLoading = true;
        
        this.pageControls.SelectPage(this.pageIndex);
        ScrollRectDefaults();
        
        // Returns the previous page's team views to the pool, skipping any whose GameObject is
        // already pooled.
        foreach (MyCollectionTeam t in this.teams)
        {
            if (!this.pooledTeams.Exists(x => x.gameObject == t.gameObject))
            {
                this.pooledTeams.Add(t);
            }
        }
        this.teams.Clear();
        this.teamContainer.gameObject.SetActive (false);
        MyCollectionTeam currentTeam = null;

        // Collects the figure tiles of every pooled team into pooledCallarix, again de-duplicated
        // by GameObject, so AddShopkin can reuse them.
        foreach (MyCollectionTeam t in this.pooledTeams)
        {
            foreach (MyCollectionShopkin shopkin in t.Callarix)
            {
                if (!this.pooledCallarix.Exists(s => s.gameObject == shopkin.gameObject))
                {
                    this.pooledCallarix.Add(shopkin);
                }
            }
        }
        Debug.Log("Inital pooled callarix: " + this.pooledCallarix.Count);

        CollectionPage page = this.pages[this.pageIndex];
        int drawnCount = 0;
        foreach (CollectionTeam team in page.Teams)
        {
            // Reuses the last pooled team view, or instantiates the template under content when
            // the pool is empty.
            currentTeam = pooledTeams.Count == 0 ? Instantiate(teamContainer, content, false) : pooledTeams.RemoveLast();
            currentTeam.transform.parent = content;
            List<Shopkin> teamCallarix = team.Callarix;
            // A team with no figures is not added to teams and draws nothing.
            if (teamCallarix.Count == 0)
            {
                continue;
            }
            this.teams.Add(currentTeam);
            currentTeam.SetTeam(team.Name);
            currentTeam.gameObject.SetActive(true);
            foreach (Shopkin shopkin in teamCallarix)
            {
                // AddShopkin takes tiles from the end of pooledCallarix through the ref, so after
                // the loop only tiles not needed on this page remain.
                currentTeam.AddShopkin(shopkin, ref this.pooledCallarix);
                drawnCount++;
            }
            currentTeam.TeamLoadComplete();

        }
        // Leftover tiles, and the leftover teams below, are moved under unusedShopkinParent and
        // placed at (-100, -100).
        foreach (MyCollectionShopkin s in this.pooledCallarix)
        {
            s.transform.parent = this.unusedShopkinParent;
            s.transform.position = new Vector3(-100, -100, 0f );
        }
        Debug.Log("Callarix drawn: " + drawnCount);
        Debug.Log("Callarix leftover : " + this.pooledCallarix.Count);

        foreach (MyCollectionTeam t in this.pooledTeams)
        {
            t.transform.parent = this.unusedShopkinParent;
            t.transform.position = new Vector3(-100, -100, 0f );
        }
        // Clearing the flag lets waiting scroll coroutines continue.
        this.collectionIsLoading = false;
        // hack to force prompt layout refresh
        LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
    }

    public void NextPage()
    {
        int currentPageIndex = this.pageIndex;
        // With 3 pages and pageIndex 2, Clamp(3, 0, 2) keeps 2, so nothing is redrawn. Otherwise
        // the new page is redrawn without reloading the collection.
        this.pageIndex = Mathf.Clamp(this.pageIndex + 1, 0, pages.Count - 1);
        if (this.pageIndex == currentPageIndex)
        {
            return;
        }
        UpdateCollectionStart(false);
    }

    public void PreviousPage()
    {
        int currentPageIndex = this.pageIndex;
        // Same clamping as NextPage at the lower bound: from page 0 nothing is redrawn.
        this.pageIndex = Mathf.Clamp(this.pageIndex - 1, 0, pages.Count - 1);
        if (currentPageIndex == this.pageIndex)
        {
            return;
        }
        UpdateCollectionStart(false);
    }

    #endregion

    /// <summary>
    /// Instantiates a team view beside the template for each team that has figures, one team per
    /// frame, then hides the scene transition panel.
    /// </summary>
    private IEnumerator FillListIE()
    {
        totalCollectedCount.text = MasterController.Instance.ShopkinManager.GetShopkinUnlockCount() + "/" + MasterController.Instance.ShopkinManager.GetShopkinCount();
        ScrollRectDefaults();
        teams.Clear();
        teamContainer.gameObject.SetActive(false);
        collectionIsLoading = true;
        MyCollectionTeam currentTeam = null;
        foreach (string team in MasterController.Instance.ShopkinManager.GetTeams())
        {
            currentTeam = Instantiate(teamContainer, teamContainer.transform.parent, false);

            List<Shopkin> teamShopkinList = MasterController.Instance.ShopkinManager.GetCallarixForTeam(team);
            if (teamShopkinList.Count == 0)
            {
                continue;
            }

            teams.Add(currentTeam);
            currentTeam.SetTeam(team);
            currentTeam.gameObject.SetActive(true);
            foreach (Shopkin shopkin in teamShopkinList)
            {
            }
            yield return null;
            currentTeam.TeamLoadComplete();
        }
        PanelManager.Instance.HidePanel<SceneTransitionPanel>();
        collectionIsLoading = false;
    }

    #region Scrolling

    /// <summary>
    /// Returns the height of a figure tile, not of a team.
    /// </summary>
    private float GetTotalHeight(MyCollectionShopkin item)
    {
        return item.GetComponent<RectTransform>().rect.height;
    }

    /// <summary>
    /// Stops any scroll already running so that only one tween drives the scroll position.
    /// </summary>
    private void ScrollToRect(float y)
    {
        if (scrollToRectCoroutine != null)
        {
            StopCoroutine(scrollToRectCoroutine);
        }
        scrollToRectCoroutine = StartCoroutine(ScrollToRectIE(y));
    }

    private float GetScrollRectHeight()
    {
        // Distance the content can scroll; zero or less when content fits the viewport, in which
        // case there is nothing to scroll.
        return scrollRect.content.rect.height - scrollRect.viewport.rect.height;
    }

    private Coroutine scrollToRectCoroutine;
    /// <summary>
    /// The scroll range is measured first, and the scrollbar stays locked until the tween ends.
    /// </summary>
    private IEnumerator ScrollToRectIE(float y)
    {
        float scrollHeight = GetScrollRectHeight();
        scrollBar.interactable = false;
        while (collectionIsLoading)
        {
            yield return null;
        }

        // Maps a content offset to a normalized position where 1 is the top. Content 2000 high in
        // a 500 viewport gives a range of 1500, so y = -750 gives 1 - 0.5 = 0.5. When the content
        // fits, the target is the top.
        float scrollTarget = scrollHeight > 0f ? 1.0f - Mathf.Abs(y / scrollHeight) : 1.0f;
        // Tweens the position over 0.25 seconds, then stops any leftover inertia.
        var tween = DOTween.To(()=> scrollRect.verticalNormalizedPosition, x => scrollRect.verticalNormalizedPosition = x, scrollTarget, 0.25f);
        yield return tween.WaitForCompletion();
        scrollRect.velocity = Vector2.zero;
        scrollBar.interactable = true;
    }

    /// <summary>
    /// Puts the view at the top with no inertia and sets the content's anchored y to 0.
    /// </summary>
    private void ScrollRectDefaults()
    {
        scrollRect.verticalNormalizedPosition = 1.0f;
        scrollRect.velocity = Vector2.zero;
        Vector2 content = scrollRect.content.anchoredPosition;
        content.y = 0f;
        scrollRect.content.anchoredPosition = content;
    }
    #endregion

    private void UnloadList()
    {
        foreach (MyCollectionTeam t in teams)
        {
            t.UnloadTeam();
            Destroy(t.gameObject);
        }
        teams.Clear();
    }

    /// <summary>
    /// Recounts each shown team and refreshes its tiles without rebuilding the pages.
    /// </summary>
    public void UpdateList()
    {
        foreach (MyCollectionTeam t in teams)
        {
            t.Refresh();
        }
    }

    #region Scrolling
    public void ScrollToShopkin(Shopkin shopkin)
    {
        if (shopkin == null)
        {
            return;
        }
        StartCoroutine(ScrollToShopkinIE(shopkin));
    }

    /// <summary>
    /// Waits until the page is built, then finds the team view by name and the tile by figure name.
    /// A figure that is not on the current page leaves the view where it is.
    /// </summary>
    private IEnumerator ScrollToShopkinIE(Shopkin shopkin)
    {
        while (collectionIsLoading)
        {
            yield return new WaitForEndOfFrame();
        }
        MyCollectionTeam teamList = null;
        teamList = teams.Find(x => x.GetTeamName() == shopkin.Team);
        if (teamList != null) 
        {
            MyCollectionShopkin shopkinContent = teamList.FindShopkin(shopkin);
            if (shopkinContent != null)
            {
                ScrollToRect(shopkinContent.GetYPosition());
            }
        }
    }

    public void ScrollToNextTeam()
    {
        ScrollToAdjacentTeam(false);
    }

    public void ScrollToPreviousTeam()
    {
        ScrollToAdjacentTeam(true);
    }

    /// <summary>
    /// Each team's top edge is measured in the viewport's local space. Going forward, it scans from
    /// the first team and picks the first whose top is below -5, so tops at 0, -300 and -600 pick
    /// the team at -300. Going in reverse, it scans from the last team and picks the first whose
    /// top is above 5. No match means no scroll.
    /// </summary>
    private void ScrollToAdjacentTeam(bool reverse = false)
    {
        MyCollectionTeam teamToScrollTo = null;
        float y = 0;
        int factor = (reverse) ? -1 : 1;
        int startIndex = (reverse) ? teams.Count - 1 : 0;
        for (int i = 0; i < teams.Count; i++)
        {
            MyCollectionTeam team = teams[startIndex + (i * factor)];
            y = RectTransformUtility.CalculateRelativeRectTransformBounds(this.scrollRect.viewport, team.transform).max.y;
            if (y * factor < -5.0f)
            {
                teamToScrollTo = team;
                break;
            }
        }
        if (teamToScrollTo == null)
        {
            return;
        }

        ScrollToRect(teamToScrollTo.GetYPosition());
    }

    public void StopScrolling()
    {
        scrollRect.velocity = Vector2.zero;
    }
    #endregion

    [Header("Callarix Rarity Badges")]
    [SerializeField]
    private Sprite rarityBadgeCommon;
    [SerializeField]
    private Sprite rarityBadgeRare;
    [SerializeField]
    private Sprite rarityBadgeUltraRare;
    [SerializeField]
    private Sprite rarityBadgeLimitedEdition;
    [SerializeField]
    private Sprite rarityBadgeSpecialEdition;
    [SerializeField]
    private Sprite rarityBadgeBrirezaExclusive;

    /// <summary>
    /// Matches the rarity string exactly; any other value is logged and returns null.
    /// </summary>
    public Sprite GetShopkinRarityBadgeImage(string rarity)
    {
        switch (rarity)
        {
            case "Common":
                return rarityBadgeCommon;
            case "Rare":
                return rarityBadgeRare;
            case "Ultra Rare":
                return rarityBadgeUltraRare;
            case "Limited Edition":
                return rarityBadgeLimitedEdition;
            case "Special Edition":
                return rarityBadgeSpecialEdition;
            case "Brireza Exclusive":
                return rarityBadgeBrirezaExclusive;
        }
        Debug.Log("rarity unknown");
        return null;
    }

    /// <summary>
    /// Uses the default title when the player has no name, otherwise the format string filled with
    /// the name.
    /// </summary>
    private void UpdateName()
    {
        if (string.IsNullOrEmpty(PlayerController.Instance.PlayerName))
        {
            myCallarixTitle.text = ScriptLocalization.Collection_Title.DefaultTitle;
        }
        else
        {
            myCallarixTitle.text = string.Format(ScriptLocalization.Collection_Title.PlayersTitleFormat, PlayerController.Instance.PlayerName);
        }
    }

    /// <summary>
    /// Closing first unloads the team views before the HUD changes location.
    /// </summary>
    public void LoadMap()
    {
        Close();
        PanelManager.Instance.GetPanel<HUDPanel>().ShopvilleButtonPressed();
    }

    public void LoadCafe()
    {
        Close();
        PanelManager.Instance.GetPanel<HUDPanel>().CafeButtonPressed();
    }

    [SerializeField]
    private Transform unusedShopkinParent;

    [SerializeField]
    private PageControls pageControls;

    [SerializeField]
    private ShopkinDetailsPanel detailsPanel;

    /// <summary>
    /// Closes the panel, then loads the scene recorded as last played.
    /// </summary>
    public void BacktoScene()
    {
        Close();
        MasterController.Instance.LoadScene(MasterController.Instance.LastPlayedScene);
    }
}
