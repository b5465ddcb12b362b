/*
 * Ad offer panel that reports analytics under "FreeCoins".
 */
using UnityEngine;
using TMPro;

public class DoubleCoinsPanel : AdOfferPanel {
    protected override string AnalyticsParameter => "FreeCoins";
}
