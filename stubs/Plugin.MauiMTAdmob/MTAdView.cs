// Stand-in for the ad plugin's banner view: an empty ContentView that keeps its ad unit id.

namespace Plugin.MauiMTAdmob.Controls;

public class MTAdView : ContentView
{
    public static readonly BindableProperty AdsIdProperty =
        BindableProperty.Create(nameof(AdsId), typeof(string), typeof(MTAdView));

    public string AdsId
    {
        get => (string)GetValue(AdsIdProperty);
        set => SetValue(AdsIdProperty, value);
    }
}
