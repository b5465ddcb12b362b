/*
 * Records a spend of bronze collectors coins, reporting the currency name CollectorsCoinsBronze
 * with the amount and item.
 */
using Callarix.Constants;

public class CollectorsCoinsBronzeSpentData : CurrencySpentData
{
	public CollectorsCoinsBronzeSpentData(int amountSpent, string itemBought)
	{
		this.AmountSpent = amountSpent;
		this.ItemBought = itemBought;
	}

	public override string CurrencyName 
	{
		get
		{
			return "CollectorsCoinsBronze";
		}
	}
}
