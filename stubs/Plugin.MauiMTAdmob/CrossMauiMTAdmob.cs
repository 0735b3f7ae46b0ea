// Stand-in for the Plugin.MauiMTAdmob ad plugin, which NuGet does not serve here. It shows no
// ads: each call writes one line to the console that says what the app asked for.

namespace Plugin.MauiMTAdmob;

public class CrossMauiMTAdmob
{
    public static CrossMauiMTAdmob Current { get; } = new();

    public void LoadInterstitial(string adUnitId) => Console.WriteLine($"ad: load interstitial {adUnitId}");

    public void ShowInterstitial() => Console.WriteLine("ad: show interstitial");
}

public static class MauiMTAdmobExtensions
{
    public static MauiAppBuilder UseMauiMTAdmob(this MauiAppBuilder builder) => builder;
}
