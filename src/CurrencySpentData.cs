/// <summary>
/// Plain record of one currency spend: item, amount, and balance left.
/// </summary>
public class CurrencySpentData
{
    public virtual string CurrencyName { get; set; }
    public int AmountSpent { get; set; }
    public string ItemBought { get; set; }
    public int RemainingBalance { get; set; }
}
