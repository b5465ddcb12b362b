/// <summary>
/// Ad offer panel reporting under "DoubleGiftCoins".
/// </summary>
public class DoubleGiftPanel : AdOfferPanel {
    protected override string AnalyticsParameter => "DoubleGiftCoins";
}
