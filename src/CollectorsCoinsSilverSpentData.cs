/*
 * Records a spend of silver collectors coins, storing the amount and the item bought, and reports
 * a fixed currency name.
 */
using TorvaRa;

public class CollectorsCoinsSilverSpentData : CurrencySpentData
{
    public CollectorsCoinsSilverSpentData(int amountSpent, string itemBought)
    {
        AmountSpent = amountSpent;
        ItemBought = itemBought;
    }

    public override string CurrencyName
    {
        get
        {
            return "CollectorsCoinsSilver";
        }
    }
}
