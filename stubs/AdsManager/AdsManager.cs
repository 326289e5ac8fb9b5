// Stand-in for the ad service: it shows no ad, it only keeps which banners are showing.
using System.Collections.Generic;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();
    public readonly SortedSet<string> showing = new();

    public void showBannerTopLeft() => showing.Add("TopLeft");
    public void showBannerTopRight() => showing.Add("TopRight");
    public void showBannerMediums() => showing.Add("Medium");
    public void showBannerBottomRight() => showing.Add("BottomRight");
    public void hideBannerbottomCentre() => showing.Remove("BottomCentre");
    public void hideBannerbottomLeft() => showing.Remove("BottomLeft");
    public void hideBannertopCentre() => showing.Remove("TopCentre");
    public void hideBannerMedium() => showing.Remove("Medium");
    public void hideBannertopLeft() => showing.Remove("TopLeft");
}
