/*
 * Runs the base link behaviour, then always reports the configured game name to analytics.
 */
using UnityEngine;

public class MoreGamesButton : OpenWebsiteForPlatform {
    [SerializeField]
    private string game = string.Empty;
    
    public override void OnClick() {
        base.OnClick();
        
        TorvaRa.MKAnalytics.MoreGamesClicked(game);
    }
}
