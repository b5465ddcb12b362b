/*
 * Fills its transform with one button per season from the parsed season list. Each button click
 * passes that season's number to the stationery shop controller. The list is built only on the
 * first enable.
 */
using Callarix;
using Callarix.StationeryShop;
using UnityEngine;
using UnityEngine.Events;
using TMPro;

namespace Callarix.StationeryShop
{
    public class StationeryShopSeasonPopulator : MonoBehaviour
    {
        [SerializeField]
        private DelegateListButton seasonButtonPrefab;

        [SerializeField]
        private StationeryShopController gameController;

        private bool filled = false;

        private void OnEnable()
        {
            if (!filled)
            {
                FillList();
            }
        }

        private void FillList()
        {
            // Set before filling, so later enables keep the existing buttons instead of rebuilding
            // them.
            filled = true;

            // Clear existing buttons
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }

            // Populate buttons with the seasons
            bool useAlt = false;
            foreach (int season in Singleton<MasterController>.Instance.ShopkinManager.GetSeasons())
            {
                DelegateListButton seasonButton = Instantiate(seasonButtonPrefab);
                // Assigning parent directly keeps world transforms, so the scale is reset to one
                // on the next line.
                seasonButton.transform.parent = transform;
                seasonButton.transform.localScale = Vector3.one;
                seasonButton.name = "Season " + season;

                TextMeshProUGUI seasonText = seasonButton.GetComponentInChildren<TextMeshProUGUI>();
                seasonText.text = seasonButton.name;

                // Alternates text colour so neighbouring buttons differ: the first is left as is
                // and the second turns blue.
                if (useAlt) {
                    seasonText.color = Color.blue;
                }
                useAlt = !useAlt;

                // The listener uses this local copy, so each button reports its own season number.
                int capturedSeason = season;
                seasonButton.onClickEvent.AddListener(delegate {
                    OnSeasonClick(capturedSeason);
                });
            }
        }

        public void OnSeasonClick(int season)
        {
            Debug.Log("On Click " + season);
            gameController.ShowCallarixForSeason(season);
        }
    }
}
