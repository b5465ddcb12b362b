/*
 * Records a spend of gems, reporting the currency name Gems along with the amount spent and the
 * item bought.
 */
using Callarix.Constants;

public class GemsSpentData : CurrencySpentData
{
    public GemsSpentData(int amountSpent, string itemBought)
    {
        this.AmountSpent = amountSpent;
        this.ItemBought = itemBought;
    }

    public override string CurrencyName 
    {
        get
        {
            return "Gems";
        }
    }
}
