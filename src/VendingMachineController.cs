/*
 * Picks a random collectible from one season's list and passes the unlock to the blind-box panel,
 * marked with the vending source. The three tier constants give the season number that each prize
 * tier stands for, with gold mapped to season 1 and bronze to season 3.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class VendingMachineController : MonoBehaviour
{
    #region consts
    public const int BronzeSeason = 3;
    public const int SilverSeason = 2;
    public const int GoldSeason = 1;

    #endregion
    #region public methodds        
    public void BronzePressed()
    {
    }

    public void SilverPressed()
    {
    }

    public void GoldPressed()
    {
    }

    private void DispenseShopkin(int season)
    {
        var seasonCallarix = Singleton<MasterController>.Instance.ShopkinManager.GetCallarixForSeason(season);
        // The int overload of Range excludes its upper bound, so the index falls in 0..Count-1. An
        // empty season gives index 0, and the indexing on the next line then throws.
        var randomIndex = UnityEngine.Random.Range(0, seasonCallarix.Count);
        var shopkin = seasonCallarix[randomIndex];
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Vending, null, 1, null, season, null);        
    }
    #endregion


}
