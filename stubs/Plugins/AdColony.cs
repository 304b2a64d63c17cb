// Stand-in for the AdColony rewarded-video SDK (an ad service): a configured zone has a video; a
// video plays at once, reports finished and grants the zone's reward, a fixed amount of the
// stand-in's own as a zone's dashboard setting would be.
using System;
using System.Collections.Generic;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_was_shown);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);

    private const string RewardName = "Fantasy Points";
    private const int RewardAmount = 250;
    private static readonly HashSet<string> zones = new HashSet<string>();

    public static VideoFinishedDelegate OnVideoFinished;
    public static V4VCResultDelegate OnV4VCResult;

    public static void Configure(string app_version, string app_id, params string[] zone_ids)
    {
        foreach (var zone in zone_ids) zones.Add(zone);
    }

    public static bool IsV4VCAvailable(string zone_id) { return zones.Contains(zone_id); }

    public static bool OfferV4VC(bool postPopup, string zone_id) { return Play(zone_id); }

    public static bool ShowV4VC(bool postPopup, string zone_id) { return Play(zone_id); }

    private static bool Play(string zone)
    {
        if (!zones.Contains(zone)) return false;
        Console.WriteLine("[ad] rewarded video in zone " + zone + " played");
        if (OnVideoFinished != null) OnVideoFinished(true);
        if (OnV4VCResult != null) OnV4VCResult(true, RewardName, RewardAmount);
        return true;
    }
}
