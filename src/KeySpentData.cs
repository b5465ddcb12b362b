/*
 * A spending of keys (unlocking a store), for the currency records.
 */
public class KeySpentData : CurrencySpentData
{
    public KeySpentData(int amountSpent, string itemBought)
    {
        this.AmountSpent = amountSpent;
        this.ItemBought = itemBought;
    }

    public override string CurrencyName
    {
        get
        {
            // This name identifies the currency in spending records, so changing it splits the
            // history.
            return "Keys";
        }
    }
}
