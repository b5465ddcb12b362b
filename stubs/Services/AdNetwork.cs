// Stand-in for the rewarded-video ad network that MKAdManager shows its ads through: this device can always show
// an ad, and an ad shown is watched to the end on the next frame.
using System;

public static class AdNetwork
{
    public static bool Available => true;

    public static void Show(string placement, Action onWatched) => StandIn.NextFrame.Run(onWatched);
}
