// Stand-in for the ad services: each ad prints a line and counts as fully watched.
using System;

public class AdsManager {
    public static readonly AdsManager Instance = new AdsManager();

    /// <summary>Shows an ad, then calls onWatched.</summary>
    public void ShowAD(int id, Action onWatched) {
        Console.WriteLine("Ad " + id + " shown and watched");
        onWatched();
    }
}

public class VungleScript {
    private static readonly VungleScript instance = new VungleScript();

    /// <summary>The one VungleScript.</summary>
    public static VungleScript Instance() {
        return instance;
    }

    /// <summary>Plays a rewarded ad, always watched.</summary>
    public bool PlayRewardedAd(int placement) {
        Console.WriteLine("Rewarded ad " + placement + " played");
        return true;
    }
}
