/*
 * Lays out one team's section of the list: a header with title and collected/total count, and rows
 * stacked beneath it at fixed heights. Rows are added with AddRowToTeam, then TeamLoadComplete
 * turns the header and rows on or off according to the showing flag. Disabling hides them and
 * clears the flag, and Update turns them back on during the next frame the object is active.
 * UnloadTeam destroys the rows and drops the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Callarix;

public class MyObralioListTeam : MonoBehaviour
{
    /// <summary>
    /// Layout in local units: a team of n rows is n*500 + 225 + 100 tall, so 3 rows give 1825.
    /// </summary>
    private const int ROW_HEIGHT = 500;
    private const int TEAM_TOP_MARGIN = 225;
    private const int TEAM_BOTTOM_MARGIN = 100;

    [SerializeField]
    private BasicTextUpdater teamTitle;
    [SerializeField]
    private Text teamCount;

    private string team;
    private List<MyObralioListRow> rows;
    private RectTransform rectTransform;

    private int collectedCount, totalCount;
    /// <summary>
    /// Starting true means the first Update skips StartCheckingItems, leaving that to
    /// TeamLoadComplete.
    /// </summary>
    private bool showing = true; // should start as true

    [SerializeField]
    private Image backgroundImage;
    [SerializeField]
    private GameObject underlineObject;
    [SerializeField]
    private GameObject countObject;

    public bool IsShowing { get { return showing; } }

    private void Awake() {

        rectTransform = GetComponent<RectTransform>();

        rows = new List<MyObralioListRow>();
    }

    private void OnDisable() {

        if(showing) { StopCheckingItems(); showing = false; }
    }

    /// <summary>
    /// Calls StartCheckingItems only on a frame after OnDisable cleared showing, so re-enabling the
    /// team restores its header and rows once.
    /// </summary>
    private void Update() {

        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);
        if (showing) {
            return;
        }
        StartCheckingItems();
        showing = true;

    }

    public void Refresh() {

        // Rows reload their visible items first; the count is then rebuilt over every item of the
        // team, counting those unlocked at least once.
        List<Shopkin> callarix = MasterController.Instance.ShopkinManager.GetCallarixForTeam(team);
        int totalForTeam = 0, discoveredForTeam = 0;

        foreach (MyObralioListRow row in rows) {
            row.RefreshCallarix();
        }

        foreach (Shopkin obralio in callarix) {
            if (MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(obralio) > 0) {
                ++discoveredForTeam;
            }

            ++totalForTeam;
        }

        SetCount(discoveredForTeam, totalForTeam);

    }

    public void SetCount(int collected, int total) {
        collectedCount = collected;
        totalCount = total;
        teamCount.text = "" + collectedCount + "/" + totalCount;
    }

    private void StartCheckingItems() {
        backgroundImage.enabled = true;
        underlineObject.SetActive(true);
        teamTitle.gameObject.SetActive(true);
        countObject.SetActive(true);
        foreach (MyObralioListRow row in rows) {
            row.StartCheckingForShow();
            row.gameObject.SetActive(true);
        }
    }

    private void StopCheckingItems() {
        backgroundImage.enabled = false;
        underlineObject.SetActive(false);
        teamTitle.gameObject.SetActive(false);
        countObject.SetActive(false);
        // rows is null after UnloadTeam, so the empty fallback lets a later OnDisable still hide
        // the header.
        foreach (MyObralioListRow row in rows ?? new List<MyObralioListRow>()) {
            row.StopCheckingForShow();
            row.gameObject.SetActive(false);
        }
    }

    public void SetHeight(int rowCount) {
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, rowCount * ROW_HEIGHT + TEAM_TOP_MARGIN + TEAM_BOTTOM_MARGIN);
    }

    public void SetTeam(string team) {
        this.team = team;
        // Swaps the instantiation suffix for the team name; for example, a clone named Team(Clone)
        // becomes TeamRed for team Red.
        gameObject.name = gameObject.name.Replace("(Clone)", team);

        teamTitle.SetTerm("Team/" + team);
    }

    public string GetTeamName() {
        return team;
    }

    public List<MyObralioListRow> GetRows() {
        return rows;
    }

    public RectTransform GetRectTransform() { return rectTransform; }

    public void AddRowToTeam(MyObralioListRow row) {

        rows.Add(row);

        row.transform.SetParent(transform, false);
        row.transform.localScale = transform.localScale;
        // Each new row goes below the header margin at its index, so the third row is placed at y
        // = -225 - 1000 = -1225.
        row.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -TEAM_TOP_MARGIN - ROW_HEIGHT * (rows.Count - 1));

    }

    public int GetTotalHeight() {

        return rows.Count * ROW_HEIGHT + TEAM_TOP_MARGIN + TEAM_BOTTOM_MARGIN;
    }

    public void TeamLoadComplete() {

        if (showing) {
            StartCheckingItems();
        } else {
            StopCheckingItems();
        }

    }

    public void UnloadTeam() {
        foreach (MyObralioListRow row in rows) {
            row.UnloadRow();
            Destroy(row.gameObject);
        }
        rows = null;
    }

}
