/*
 * Shows a start page whose description label is set in the constructor to one of five languages,
 * chosen by the two-letter prefix of the current thread culture. Each of the 29 team buttons runs
 * the same three steps. It requests an interstitial ad load if this page has not done so yet, then
 * awaits pushing a Camisa page built from the stored language code and a fixed team number from 1
 * to 29, then asks the ad plugin to show the interstitial. All handlers share the language code
 * and the load flag as instance fields, and idioma is only set once TraduzTela has run.
 */
namespace CamisaMLS;

public partial class MainPage : ContentPage
{
    /// <summary>
    /// Uppercase two-letter language prefix, for example "EN" or "PT". TraduzTela sets it once, and
    /// it is passed unchanged to every Camisa page created here.
    /// </summary>
    string idioma;
    /// <summary>
    /// Starts false and becomes true the first time CarregaAnuncio runs, so later clicks on this
    /// page instance skip the load request.
    /// </summary>
    bool anuncioCarregado;

    public MainPage()
    {
        // InitializeComponent must run first because it creates lbl_descricao, which TraduzTela
        // writes to.
        InitializeComponent();
        TraduzTela();
    }


    private void TraduzTela()
    {
        // For culture "en-US", ToString gives "en-US", ToUpper gives "EN-US" and Substring(0, 2)
        // gives "EN". The culture name must be at least two characters long, or Substring throws
        // ArgumentOutOfRangeException.
        idioma = Thread.CurrentThread.CurrentCulture.ToString().ToUpper().Substring(0, 2);

        // Only EN, ES, IT and FR have their own text. The comparison is exact and case-sensitive,
        // so it depends on the ToUpper above.
        if (idioma == "EN")
        {
            lbl_descricao.Text = "Create exclusive wallpapers with your name and number on MLS Football team jerseys!";
        }
        else if (idioma == "ES")
        {
            lbl_descricao.Text = "¡Crea fondos de pantalla exclusivos con tu nombre y número en las camisetas de los equipos de la MLS Football!";
        }
        else if (idioma == "IT")
        {
            lbl_descricao.Text = "Crea sfondi esclusivi con il tuo nome e numero sulle maglie delle squadre della MLS Football!";
        }
        else if (idioma == "FR")
        {
            lbl_descricao.Text = "Créez des fonds d'écran exclusifs avec votre nom et numéro sur les maillots des équipes de la MLS Football!";
        }
        else
        {
            lbl_descricao.Text = "Crie papéis de parede exclusivos com seu nome e número nas camisas dos times da MLS Football!";
        }
    }

    void CarregaAnuncio()
    {
        // The flag is set right after the call without checking any result from the plugin. The
        // load is therefore requested at most once per MainPage instance, whether or not it
        // succeeds.
        if (!anuncioCarregado)
        {
            Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.LoadInterstitial("ca-app-pub-0000000000000000/0000000000");
            anuncioCarregado = true;
        }
    }

    /// <summary>
    /// All team handlers follow one pattern and differ only in the number passed to Camisa, which
    /// runs from 1 to 29 in the order the handlers appear.
    /// </summary>
    private async void btnInterMiami_Clicked(object sender, EventArgs e)
    {

        // The load request is issued before navigation starts, so it is already in flight while
        // PushAsync runs.
        CarregaAnuncio();

        // Because the push is awaited, ShowInterstitial below runs only after the Camisa page has
        // been pushed onto the navigation stack.
        await Navigation.PushAsync(new Camisa(idioma, 1));

        // Runs on every click, even when CarregaAnuncio skipped its load request. What happens
        // when no ad is ready depends on the plugin.
        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnLAGalaxy_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 2));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnAtlantaUnited_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 3));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnLAFC_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 4));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnSeattleSounders_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 5));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnOrlandoCity_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 6));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnTorontoFC_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 7));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnNYCFC_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 8));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnNYRedBulls_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        // Each click creates a new Camisa instance, so pressing the same button twice pushes two
        // separate pages.
        await Navigation.PushAsync(new Camisa(idioma, 9));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnColumbusCrew_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 10));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnDCUnited_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 11));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnNewEnglandRevolution_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 12));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnPhiladelphiaUnion_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 13));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnChicagoFire_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 14));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnFCDallas_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 15));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnSportingKC_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 16));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnHoustonDynamo_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 17));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnMinnesotaUnited_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 18));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnNashvilleSC_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 19));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnAustinFC_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 20));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnPortlandTimbers_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 21));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnRealSaltLake_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 22));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnColoradoRapids_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 23));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnVancouverWhitecaps_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 24));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnSanJoseEarthquakes_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 25));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnStLouisCity_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 26));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnCharlotteFC_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 27));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnCFMontreal_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        await Navigation.PushAsync(new Camisa(idioma, 28));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void btnFCCincinnati_Clicked(object sender, EventArgs e)
    {

        CarregaAnuncio();

        // 29 is the highest team number used. Nothing here derives the number from the sender, so
        // a new team button needs its own handler with the next unused number.
        await Navigation.PushAsync(new Camisa(idioma, 29));

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
    }
}
