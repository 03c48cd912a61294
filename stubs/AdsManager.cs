// Stand-in for the game's ad manager: ad services are not rebuilt here. Each call prints
// "ad: NAME" and shows nothing.
using System;

public static class AdsManager
{
    public static void ShowBanner() => Console.WriteLine("ad: ShowBanner");

    public static void HideBanner() => Console.WriteLine("ad: HideBanner");

    public static void ShowLeadboltInterstial() => Console.WriteLine("ad: ShowLeadboltInterstial");

    public static void ShowHeyzapInterstitial() => Console.WriteLine("ad: ShowHeyzapInterstitial");
}
