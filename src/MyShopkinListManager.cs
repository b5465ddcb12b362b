/*
 * Builds a scrolling collection list at runtime. On enable it clears its children and, for each
 * team the shopkin manager reports, instantiates a team block, fills it with rows of up to five
 * entries and stacks the blocks downward, one team per frame, behind a loading popup. After
 * filling, it stores the scrollable height and turns vertical scrolling back on. The scroll
 * helpers wait for filling to finish, then lerp the scroll rect's normalized position toward a
 * team or row, with at most one such scroll running. Disabling unloads and destroys every team.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyShopkinListManager : MonoBehaviour
{

    [SerializeField]
    [Header("Prefabs")]
    private MyObralioListTeam teamPrefab;
    [SerializeField]
    private MyObralioListRow rowPrefab;

    [SerializeField]
    [Header("Views")]
    private UI_View_Shopkin shopkinView;
    [SerializeField]
    UI_Buy_Shopkin buyShopkinView;

    List<MyObralioListTeam> teams;

    [SerializeField]
    private ScrollRect scrollRect;

    [SerializeField] private Scrollbar scrollBar;

    /// <summary>
    /// Content-space spacing: room above the first team and between consecutive teams.
    /// </summary>
    const int LIST_TOP_MARGIN = 100;
    const int GAP_BETWEEN_ROWS = 100;

    /// <summary>
    /// Content height minus the scroll rect's height, set when filling ends; converts content
    /// offsets to normalized positions.
    /// </summary>
    float maxScrollY;

    /// <summary>
    /// True while FillListIE runs; both scroll coroutines wait on it.
    /// </summary>
    bool fillingList;
    bool filled;
    /// <summary>
    /// The running ScrollToRectIE, stopped before another starts.
    /// </summary>
    Coroutine scrollRoutine = null;

    public float verticalNormalizedPosition;
    void OnEnable()
    {
        ScrollRectDefaults();
        teams = new List<MyObralioListTeam>();
        FillList();
    }

    void OnDisable()
    {
        UnloadList();
    }

    public void Update()
    {
        verticalNormalizedPosition = scrollRect.verticalNormalizedPosition;
    }

    public void UpdateList()
    {
        foreach (MyObralioListTeam currentTeam in teams)
        {
            currentTeam.Refresh();
        }
    }

    /// <summary>
    /// Jumps to the top, stops inertia and blocks dragging; only the end of FillListIE turns
    /// dragging back on.
    /// </summary>
    void ScrollRectDefaults()
    {
        scrollRect.verticalNormalizedPosition = 1;
        scrollRect.velocity = Vector2.zero;
        scrollRect.vertical = false;

        Vector2 pos = scrollRect.content.anchoredPosition;
        pos.y = 0;
        scrollRect.content.anchoredPosition = pos;
    }

    public void FillList()
    {
        StartCoroutine(FillListIE());
    }

    IEnumerator FillListIE()
    {
        fillingList = true;
        // Running y of the next team, so the first team starts at -100.
        int totalHeight = LIST_TOP_MARGIN;

        foreach (Transform trans in transform)
        {
            Destroy(trans.gameObject);
        }

        MyObralioListTeam currentTeam = null;

        Singleton<PanelManager>.Instance.GetPanel<LoadingPopupPanel>().Show(ScriptLocalization.LoadingPopup_Message.Generic);

        foreach (string team in Singleton<MasterController>.Instance.ShopkinManager.GetTeams())
        {
            currentTeam = Instantiate(teamPrefab);
            List<Shopkin> teamShopkinList = Singleton<MasterController>.Instance.ShopkinManager.GetCallarixForTeam(team);

            // The team object was already instantiated, so empty teams are destroyed here as they
            // are not tracked.
            if (teamShopkinList.Count == 0)
            {
                Destroy(currentTeam.gameObject);
                continue;
            }
            teams.Add(currentTeam);
            currentTeam.SetTeam(team);
            // SetParent keeps the world transform by default, so scale is reset to one afterwards.
            currentTeam.transform.SetParent(transform);

            currentTeam.transform.localScale = Vector3.one;

            currentTeam.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -totalHeight, 0);

            MyObralioListRow currentRow = null;
            int shopkinCount = 0;
            int collectedCount = 0;

            // Rows round up: 12 entries give ceil(2.4) = 3.
            int rowCount = (int)Mathf.Ceil(teamShopkinList.Count / 5f);
            currentTeam.SetHeight(rowCount);

            foreach (Shopkin currentShopkin in teamShopkinList)
            {
                // A new row starts at entries 0, 5, 10 and so on.
                if (shopkinCount % 5 == 0)
                {
                    currentRow = Instantiate(rowPrefab);
                    currentTeam.AddRowToTeam(currentRow);
                }

                currentRow.AddObralioToRow(currentShopkin, shopkinView, buyShopkinView);

                // Entries unlocked at least once count toward the team's collected total.
                if (Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(currentShopkin) > 0)
                {
                    collectedCount += 1;
                }

                shopkinCount += 1;
            }

            // Waits one frame before reading the team's total height.
            yield return 0;

            // The next team goes below this one plus the gap: a 400-high first team puts the
            // second at -(100 + 400 + 100) = -600, and the content is resized to match.
            totalHeight += currentTeam.GetTotalHeight() + GAP_BETWEEN_ROWS;
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, totalHeight);

            currentTeam.SetCount(collectedCount, shopkinCount);
            currentTeam.TeamLoadComplete();

            ScrollRectDefaults();

        }

        Singleton<PanelManager>.Instance.HidePanel<LoadingPopupPanel>();

        ScrollRectDefaults();

        // For example, content 2600 high in a 600-high scroll rect gives 2000.
        maxScrollY = totalHeight - scrollRect.GetComponent<RectTransform>().rect.height;

        fillingList = false;
        filled = true;

        scrollRect.vertical = true;
    }

    public void ScrollToSelectedShopkin(Shopkin shopkin)
    {
        if (shopkin == null)
        {
            return;
        }
        StartCoroutine(ScrollToSelectedShopkinIE(shopkin));
    }

    public void ScrollToPreviousTeam()
    {
        MyObralioListTeam previousTeam = null;

        // The last team whose top edge is above the list's top edge; the 5-unit margin keeps
        // the team already at the top from matching again.
        foreach (MyObralioListTeam team in teams)
        {
            if (RectTransformUtility.CalculateRelativeRectTransformBounds(scrollRect.viewport, team.transform).max.y > scrollRect.viewport.rect.yMax + 5.0f)
            {
                previousTeam = team;
            }
        }

        if (previousTeam == null)
        {
            return;
        }

        ScrollToRect(previousTeam.GetRectTransform(), null);
    }

    /// <summary>
    /// Picks the first team in list order whose world-space y is below zero.
    /// </summary>
    public void ScrollToNextTeam()
    {
        MyObralioListTeam nextTeam = null;

        foreach (MyObralioListTeam team in teams)
        {
            if (team.transform.position.y < 0)
            {
                nextTeam = team;
                break;
            }
        }

        if (nextTeam == null)
        {
            return;
        }

        ScrollToRect(nextTeam.GetRectTransform(), null);
    }

    /// <summary>
    /// Does nothing if no team matches the entry's team name or no row holds the entry.
    /// </summary>
    IEnumerator ScrollToSelectedShopkinIE(Shopkin shopkin)
    {
        while (fillingList)
        {
            yield return new WaitForEndOfFrame();
        }

        MyObralioListTeam listTeam = null;

        foreach (MyObralioListTeam team in teams)
        {
            if (shopkin.Team.Equals(team.GetTeamName()))
            {
                listTeam = team;
                break;
            }
        }

        if (listTeam != null)
        {
            foreach (MyObralioListRow row in listTeam.GetRows())
            {
                if (row.FindObralio(shopkin))
                {
                    ScrollToRect(listTeam.GetRectTransform(), row.GetRectTransform());
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Stops any scroll still running so two coroutines never drive the position at once.
    /// </summary>
    void ScrollToRect(RectTransform teamRect, RectTransform rect)
    {
        if (scrollRoutine != null)
        {
            StopCoroutine(scrollRoutine);
        }

        scrollRoutine = StartCoroutine(ScrollToRectIE(teamRect, rect));
    }

    IEnumerator ScrollToRectIE(RectTransform teamRect, RectTransform rect)
    {
        scrollRect.vertical = false;
        scrollBar.interactable = false;


        while (fillingList)
        {
            yield return 0;
        }

        // Turns the target's content offset into a normalized position, where 1 is the top. With
        // anchorMin.y 1, team at -600, row at -200 and maxScrollY 2000, this gives 1 - |(1 - 600 -
        // 200) / 2000| = 0.6005; without a row, the top margin is added back instead.
        float scrollTarget = 1;
        if (rect != null)
        {
            scrollTarget = 1 - Mathf.Abs((scrollRect.content.anchorMin.y + teamRect.anchoredPosition.y + rect.anchoredPosition.y) / maxScrollY);
        }
        else
        {
            scrollTarget = 1 - Mathf.Abs((scrollRect.content.anchorMin.y + teamRect.anchoredPosition.y + LIST_TOP_MARGIN) / maxScrollY);
        }

        // Each frame closes 6 * deltaTime of the remaining gap, then snaps exactly and clears
        // velocity.
        while (Mathf.Abs(scrollRect.verticalNormalizedPosition - scrollTarget) > .0001f)
        {
            scrollRect.verticalNormalizedPosition = Mathf.Lerp(scrollRect.verticalNormalizedPosition, scrollTarget, 6 * Time.deltaTime);
            yield return 0;
        }

        scrollRect.verticalNormalizedPosition = scrollTarget;
        scrollRect.velocity = Vector2.zero;

        scrollBar.interactable = true;

        scrollRect.vertical = true;
    }

    /// <summary>
    /// Leaves teams null; OnEnable creates a fresh list before filling again.
    /// </summary>
    public void UnloadList()
    {
        foreach (MyObralioListTeam team in teams)
        {
            team.UnloadTeam();
            Destroy(team.gameObject);
        }

        teams = null;
    }
}
