/// <summary>
/// The ad placements, in the order of the units in the mNectar settings asset.
/// </summary>
public static class AdCentral
{
    static readonly string[] placements = { "Ad3MoreGame", "Ad4Trailers" };

    public static int IndexOfAdPlacement(string placementName)
    {
        return System.Array.IndexOf(placements, placementName);
    }

    public static void ShowAd(string placementName)
    {
        mNectarAdNetwork.PlayAd(placementName, false);
    }
}
