/*
 * Shows a shirt-styled page where the user types a name and number, then turns that view into an
 * image to save to the gallery or share. The constructor fixes the look once from the shirt type
 * and language: colors, font sizes and family, button captions, and the default name and success
 * message kept in fields for later. Before any capture, PreparaPrint copies the entry texts into
 * labels and hides the inputs, ad and buttons, so the screenshot shows only the shirt. Save then
 * brings back Share, Back and the ad, and Share finally restores the editing view through
 * ResetaTela. Capturing, saving and sharing go through the injected screenshot service, and an
 * interstitial ad loaded at construction is shown at the end of every save attempt.
 */
using Microsoft.Extensions.DependencyInjection;
using Plugin.MauiMTAdmob;

namespace CamisaMLS;

public partial class Camisa : ContentPage
{
    /// <summary>
    /// Resolved from the app's service container; it is null when no implementation is registered,
    /// which the share handler checks before capturing.
    /// </summary>
    private readonly IScreenshotService _screenshotService;
    /// <summary>
    /// Language code chosen by the caller; TraduzTela matches "EN", "ES", "IT" and "FR" and treats
    /// any other value as Portuguese.
    /// </summary>
    private string idioma;
    /// <summary>
    /// Shirt type that picks the palette in AjustaCores; values outside 1 to 29 keep the colors
    /// from the XAML.
    /// </summary>
    private int tipoCamisa;
    /// <summary>
    /// Localized placeholder name, set by TraduzTela and written back into the name entry whenever
    /// ResetaTela runs.
    /// </summary>
    private string defaultname;
    /// <summary>
    /// Localized text shown in the alert after a successful save.
    /// </summary>
    private string sucessMessage;

    /// <summary>
    /// Order matters here: the color, font and translation steps touch controls created by
    /// InitializeComponent, so they must follow it. TraduzTela also sets defaultname, which
    /// ResetaTela later reads, and fills the name entry with that placeholder.
    /// </summary>
    public Camisa(string language, int tipo)
	{
        InitializeComponent();
        idioma = language;
        tipoCamisa = tipo;
        // Loads the interstitial ad up front so one can be ready when Btn_Save_Clicked calls
        // ShowInterstitial.
        CrossMauiMTAdmob.Current.LoadInterstitial("ca-app-pub-0000000000000000/0000000000");
        _screenshotService = MauiApplication.Current.Services.GetService<IScreenshotService>();
        AjustaCores();
        AjustaFontes();
        TraduzTela();
    }

    /// <summary>
    /// Shares the finished image, then returns to editing. The image goes through a temporary JPEG
    /// file under one fixed name in local app data, so each share overwrites the previous file, and
    /// it is deleted once the share call returns.
    /// </summary>
    private async void Btn_Share_Clicked(object sender, EventArgs e)
    {
        PreparaPrint();
        // Yielding briefly lets the UI loop apply the visibility changes before the capture, as in
        // Save.
        await Task.Delay(10);

        // With no service registered nothing is captured, but the screen is still reset below.
        if (_screenshotService != null)
        {
            try
            {
                // Capture the screenshot
                var screenshot = await _screenshotService.CaptureScreenshotAsync();

                // Define a temporary file path for sharing
                var tempFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "temp_image.jpg");
                // The captured bytes are written as they are under a .jpg name and shared with the
                // image/jpeg type.
                File.WriteAllBytes(tempFilePath, screenshot);

                // Share the image
                await _screenshotService.ShareImage(tempFilePath, "image/jpeg");
                File.Delete(tempFilePath);
            }
            catch
            {
                // On any failure the user is alerted and the app's root is replaced with a fresh
                // MainPage inside a new NavigationPage, which discards this page's navigation
                // stack.
                await DisplayAlert("Error", "Ih Rapaz... something went wrong, restart your device and try again", "OK");
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        // Restores the entries, the placeholder name, the number 10, the ad, Save and Back, and
        // hides Share again, so Share stays hidden until the next save shows it.
        ResetaTela();
    }

    /// <summary>
    /// Saves the captured shirt to the gallery. Unlike Share, it does not call ResetaTela: the
    /// labels stay in place of the entries and Save stays hidden, while Share, Back and the ad come
    /// back so the same image can be shared next.
    /// </summary>
    private async void Btn_Save_Clicked(object sender, EventArgs e)
    {
        PreparaPrint();
        // Same short yield as in Share, so the hidden controls are gone before the capture.
        await Task.Delay(10);
        var salvo = await RequestStoragePermissions();
        if (salvo)
        {
            try
            {
                // Capture the screenshot
                var screenshot = await _screenshotService.CaptureScreenshotAsync();

                // Save the screenshot to the gallery
                var fileName = $"screenshot_{DateTime.Now:yyyyMMdd_HHmmss}.jpg";

                // The file name carries the local time to the second; for example, a save at
                // 14:05:09 gives screenshot_yyyyMMdd_140509.jpg, with that day's digits in place
                // of yyyyMMdd.
                await _screenshotService.SaveImageToGallery(screenshot, fileName);
            }
            catch
            {
                // Clearing the flag suppresses the success alert below; a denied permission
                // reaches the same point with the flag already false.
                salvo = false;
                await DisplayAlert("Error", "Ih Rapaz... something went wrong, restart your device and try again", "OK");
            }
        }
        // Restaura os botões
        Btn_Share.IsVisible = true;
        Btn_Voltar.IsVisible = true;
        admob.IsVisible = true;
        if (salvo)
        {
            // Shown only when both the permission request and the gallery save succeeded.
            await DisplayAlert("Sucesss", sucessMessage, "OK");
        }
        // The interstitial appears at the end of every save attempt, whether it succeeded, failed
        // or was denied.
        CrossMauiMTAdmob.Current.ShowInterstitial();
    }

    private async void Btn_Voltar_Clicked(object sender, EventArgs e)
    {
        // Returns to the previous page on the navigation stack.
        await Navigation.PopAsync();
    }

    /// <summary>
    /// Returns true only when write-storage permission ends up Granted, asking the user at most
    /// once per call.
    /// </summary>
    private async Task<bool> RequestStoragePermissions()
    {
        // The permission is requested only when it is not already granted; a denial skips the
        // capture and the success message, but the buttons still come back.
        var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
        if (status != PermissionStatus.Granted)
        {
            status = await Permissions.RequestAsync<Permissions.StorageWrite>();
        }

        return status == PermissionStatus.Granted;
    }

    /// <summary>
    /// Sizes the number at 370 and the name at 35 on both the editable entry and its display label,
    /// so the captured labels match what was typed. It also puts all four controls in the "padrao"
    /// font family and hides lbl_2002.
    /// </summary>
    private void AjustaFontes()
    {
        Entry_nro.FontSize = 370;
        Label_nro.FontSize = 370;
        Entry_name.FontSize = 35;
        Label_name.FontSize = 35;
        lbl_2002.IsVisible = false;
        Entry_name.FontFamily = "padrao";
        Label_name.FontFamily = "padrao";
        Entry_nro.FontFamily = "padrao";
        Label_nro.FontFamily = "padrao";
    }

    /// <summary>
    /// Picks a background for the whole page and a text color for the name and number from the
    /// shirt type. Each case paints each entry and its label alike, so the capture looks like the
    /// editing view; case 24 is the only one where the number gets a different color from the name.
    /// A type outside 1 to 29 matches no case and changes nothing.
    /// </summary>
    private void AjustaCores()
    {
        switch (tipoCamisa)
        {
            case 1:
                // Preenche com a cor da camisa
                this.BackgroundColor = Color.FromArgb("#FEBED6");
                Entry_name.TextColor = Color.FromArgb("#231F20");
                Label_name.TextColor = Color.FromArgb("#231F20");
                Entry_nro.TextColor = Color.FromArgb("#231F20");
                Label_nro.TextColor = Color.FromArgb("#231F20");
                break;
            case 2:
                // Preenche com a cor da camisa
                this.BackgroundColor = Color.FromArgb("#fff");
                Entry_name.TextColor = Color.FromArgb("#00245D");
                Label_name.TextColor = Color.FromArgb("#00245D");
                Entry_nro.TextColor = Color.FromArgb("#00245D");
                Label_nro.TextColor = Color.FromArgb("#00245D");
                break;
            case 3:
                // Preenche com a cor da camisa
                this.BackgroundColor = Color.FromArgb("#A6192E");
                Entry_name.TextColor = Color.FromArgb("#D6AB29");
                Label_name.TextColor = Color.FromArgb("#D6AB29");
                Entry_nro.TextColor = Color.FromArgb("#D6AB29");
                Label_nro.TextColor = Color.FromArgb("#D6AB29");
                break;
            case 4:
                // Preenche com a cor da camisa
                this.BackgroundColor = Color.FromArgb("#000000");
                Entry_name.TextColor = Color.FromArgb("#C39E6D");
                Label_name.TextColor = Color.FromArgb("#C39E6D");
                Entry_nro.TextColor = Color.FromArgb("#C39E6D");
                Label_nro.TextColor = Color.FromArgb("#C39E6D");
                break;
            case 5:
                // Branco e verde
                // Preenche com a cor da camisa
                this.BackgroundColor = Color.FromArgb("#83B81A");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");

                break;
            case 6:
                // Preenche com a cor da camisa
                this.BackgroundColor = Color.FromArgb("#4B1D8F");
                Entry_name.TextColor = Color.FromArgb("#C39E6D");
                Label_name.TextColor = Color.FromArgb("#C39E6D");
                Entry_nro.TextColor = Color.FromArgb("#C39E6D");
                Label_nro.TextColor = Color.FromArgb("#C39E6D");
                break;
            case 7:
                // Branco
                this.BackgroundColor = Color.FromArgb("#E31837");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 8:
                // Preenche com a cor da camisa
                this.BackgroundColor = Color.FromArgb("#6CADDF");
                Entry_name.TextColor = Color.FromArgb("#041C2C");
                Label_name.TextColor = Color.FromArgb("#041C2C");
                Entry_nro.TextColor = Color.FromArgb("#041C2C");
                Label_nro.TextColor = Color.FromArgb("#041C2C");
                break;
            case 9:
                // Preenche com a cor da camisa
                this.BackgroundColor = Color.FromArgb("#C8102E");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 10:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#FFE81C");
                Entry_name.TextColor = Color.FromArgb("#000");
                Label_name.TextColor = Color.FromArgb("#000");
                Entry_nro.TextColor = Color.FromArgb("#000");
                Label_nro.TextColor = Color.FromArgb("#000");
                break;
            case 11:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#000");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 12:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#001F5B");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 13:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#002B5C");
                Entry_name.TextColor = Color.FromArgb("#C39E6D");
                Label_name.TextColor = Color.FromArgb("#C39E6D");
                Entry_nro.TextColor = Color.FromArgb("#C39E6D");
                Label_nro.TextColor = Color.FromArgb("#C39E6D");
                break;
            case 14:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#DA291C");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 15:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#DA291C");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 16:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#91B3DE");
                Entry_name.TextColor = Color.FromArgb("#002F65");
                Label_name.TextColor = Color.FromArgb("#002F65");
                Entry_nro.TextColor = Color.FromArgb("#002F65");
                Label_nro.TextColor = Color.FromArgb("#002F65");
                break;
            case 17:
                this.BackgroundColor = Color.FromArgb("#F68712");
                Entry_name.TextColor = Color.FromArgb("#231F20");
                Label_name.TextColor = Color.FromArgb("#231F20");
                Entry_nro.TextColor = Color.FromArgb("#231F20");
                Label_nro.TextColor = Color.FromArgb("#231F20");
                break;
            case 18:
                this.BackgroundColor = Color.FromArgb("#74BCE4");
                Entry_name.TextColor = Color.FromArgb("#231F20");
                Label_name.TextColor = Color.FromArgb("#231F20");
                Entry_nro.TextColor = Color.FromArgb("#231F20");
                Label_nro.TextColor = Color.FromArgb("#231F20");
                break;
            case 19:
                // Usar cor preta no nome e número e amarelo na camisa
                this.BackgroundColor = Color.FromArgb("#FFE81C");
                Entry_name.TextColor = Color.FromArgb("#231F20");
                Label_name.TextColor = Color.FromArgb("#231F20");
                Entry_nro.TextColor = Color.FromArgb("#231F20");
                Label_nro.TextColor = Color.FromArgb("#231F20");
                break;
            case 20:
                // Usar branco no nome e número e verde na camisa
                this.BackgroundColor = Color.FromArgb("#007A33");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 21:
                // Usar branco no nome e número e verde na camisa
                this.BackgroundColor = Color.FromArgb("#004812");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 22:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#A6192E");
                Entry_name.TextColor = Color.FromArgb("#C39E6D");
                Label_name.TextColor = Color.FromArgb("#C39E6D");
                Entry_nro.TextColor = Color.FromArgb("#C39E6D");
                Label_nro.TextColor = Color.FromArgb("#C39E6D");
                break;
            case 23:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#960A2C");
                Entry_name.TextColor = Color.FromArgb("#A0B4F1");
                Label_name.TextColor = Color.FromArgb("#A0B4F1");
                Entry_nro.TextColor = Color.FromArgb("#A0B4F1");
                Label_nro.TextColor = Color.FromArgb("#A0B4F1");
                break;
            case 24:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#fff");
                Entry_name.TextColor = Color.FromArgb("#00245D");
                Label_name.TextColor = Color.FromArgb("#00245D");
                Entry_nro.TextColor = Color.FromArgb("#CE1E26");
                Label_nro.TextColor = Color.FromArgb("#CE1E26");
                break;
            case 25:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#000");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 26:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#E55767");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 27:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#007DC5");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 28:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#007DC5");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
            case 29:
                // Usar como cor de fundo
                this.BackgroundColor = Color.FromArgb("#0182E0");
                Entry_name.TextColor = Color.FromArgb("#fff");
                Label_name.TextColor = Color.FromArgb("#fff");
                Entry_nro.TextColor = Color.FromArgb("#fff");
                Label_nro.TextColor = Color.FromArgb("#fff");
                break;
        }
    }

    /// <summary>
    /// Switches from editing to capture mode. The typed name and number are copied into the labels,
    /// which take the entries' place, and the ad and all three buttons are hidden so none of them
    /// appear in the screenshot. An empty entry gives an empty label.
    /// </summary>
    private void PreparaPrint()
    {
        Entry_nro.IsVisible = false;
        Entry_name.IsVisible = false;
        Label_name.IsVisible = true;
        Label_nro.IsVisible = true;
        Label_name.Text = Entry_name.Text;
        Label_nro.Text = Entry_nro.Text;
        admob.IsVisible = false;
        Btn_Save.IsVisible = false;
        Btn_Share.IsVisible = false;
        Btn_Voltar.IsVisible = false;
    }

    /// <summary>
    /// Puts the page back into editing mode with the placeholder name and the number 10, discarding
    /// what the user typed. It reads defaultname, so TraduzTela must have run first.
    /// </summary>
    private void ResetaTela()
    {
        Entry_nro.IsVisible = true;
        Entry_name.IsVisible = true;
        Label_name.IsVisible = false;
        Label_nro.IsVisible = false;
        Entry_name.Text = defaultname;
        Entry_nro.Text = "10";
        admob.IsVisible = true;
        Btn_Save.IsVisible = true;
        Btn_Share.IsVisible = false;
        Btn_Voltar.IsVisible = true;
    }

    /// <summary>
    /// Moves the number above the name in StackModerno. All four controls are removed and added
    /// back in the order number entry, number label, name entry, name label, so they end up last in
    /// the stack, after any other children.
    /// </summary>
    private void InverterOrdem()
    {
        StackModerno.Children.Remove(Entry_name);
        StackModerno.Children.Remove(Label_name);
        StackModerno.Children.Remove(Entry_nro);
        StackModerno.Children.Remove(Label_nro);
        StackModerno.Children.Add(Entry_nro);
        StackModerno.Children.Add(Label_nro);
        StackModerno.Children.Add(Entry_name);
        StackModerno.Children.Add(Label_name);
    }

    /// <summary>
    /// Sets the button captions, the placeholder name and the success message for the language
    /// code. The comparison is exact and case-sensitive, so "en" or null falls through to the
    /// Portuguese branch.
    /// </summary>
    private void TraduzTela()
    {
        if (idioma == "EN")
        {
            Btn_Save.Text = "Save";
            Btn_Share.Text = "Share";
            Btn_Voltar.Text = "Back";
            defaultname = "PUT YOUR NAME HERE";
            sucessMessage = "Wallpaper saved to gallery successfully.";
        }
        else if (idioma == "ES")
        {
            Btn_Save.Text = "Guardar";
            Btn_Share.Text = "Compartir";
            Btn_Voltar.Text = "Volver";
            defaultname = "INTRODUZCA SU NOMBRE AQUI";
            sucessMessage = "Fondo de pantalla guardado en la galería con éxito.";
        }
        else if (idioma == "IT")
        {
            Btn_Save.Text = "Salva";
            Btn_Share.Text = "Da condividere";
            Btn_Voltar.Text = "Tornare";
            defaultname = "INSERISCI QUI IL TUO NOME";
            sucessMessage = "Sfondo salvato correttamente nella galleria.";
        }
        else if (idioma == "FR")
        {
            Btn_Save.Text = "Enregistrer";
            Btn_Share.Text = "Partager";
            Btn_Voltar.Text = "Retour";
            defaultname = "ENTREZ VOTRE NOM ICI";
            sucessMessage = "Fond d'écran enregistré dans la galerie avec succès.";
        }
        else
        {
            Btn_Save.Text = "Salvar";
            Btn_Share.Text = "Compartilhar";
            Btn_Voltar.Text = "Voltar";
            defaultname = "DIGITE SEU NOME AQUI";
            sucessMessage = "Fundo de tela salvo na galeria com sucesso.";
        }
        // Shows the placeholder in the name entry from the start; it is the same value ResetaTela
        // restores later.
        Entry_name.Text = defaultname;

    }
}
