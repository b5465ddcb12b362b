/*
 * Records a spend of gold collectors coins, storing the amount and the item bought, and reports a
 * fixed currency name.
 */
using TorvaRa;

public class CollectorsCoinsGoldSpentData : CurrencySpentData
{
    public CollectorsCoinsGoldSpentData(int amountSpent, string itemBought)
    {
        AmountSpent = amountSpent;
        ItemBought = itemBought;
    }

    public override string CurrencyName
    {
        get
        {
            return "CollectorsCoinsGold";
        }
    }
}
