/*
 * Extends the Shopkin view with a gem price chosen from the figure's rarity string. Buying deducts
 * that price from the player's gem total and closes the view with a simulated click on its close
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class UI_Buy_Shopkin : UI_View_Shopkin 
{
    [SerializeField]
    [Header("Buy Shopkin")]
    private UI_Navigation_Button closeButton;
    [SerializeField]
    private TextMeshProUGUI shopkinCostText;

    /// <summary>
    /// Keeps the last price set when the rarity matches no case, e.g. an unknown rarity after a
    /// Rare figure still shows 130.
    /// </summary>
    private int shopkinCost = 100;

    public override void UpdateShopkinDetails(Shopkin shopkin,bool showNewBadge = false)
    {
        if (shopkin == null)
        {
            return;
        }

        // The base view is called without showNewBadge, so it always receives false here.
        base.UpdateShopkinDetails(shopkin);

        switch(shopkin.Rarity)
        {
            case "Common":
                shopkinCost = 100;
                break;
            case "Rare":
                shopkinCost = 130;
                break;
            case "Ultra Rare":
                shopkinCost = 160;
                break;
            case "Special Edition":
                shopkinCost = 160;
                break;
            case "Limited Edition":
                shopkinCost = 200;
                break;
            case "Brireza Exclusive":
                // Brireza Exclusive gets int.MaxValue so it is priced out of reach.
                shopkinCost = int.MaxValue;
                break;
        }

        shopkinCostText.text = shopkinCost.ToString();
    }

    public void BuyShopkin()
    {
        BuyCallaRixuccess();
    }

    protected void ShowPremiumCurrencyShop()
    {

    }

    protected void BuyCallaRixuccess()
    {
        // Deducts whatever price UpdateShopkinDetails last set.
        PlayerController.Instance.TotalGems -= shopkinCost;
        closeButton.OnPointerClick(fakeClick:true);
    }

    protected void BuyShopkinFailure()
    {

    }
}
