/*
 * Drives the whole app through Phone.Main with scripted input lines and checks the text screens,
 * ad log lines and saved or shared files it produces. Run swaps the console streams and culture
 * for one run and then restores the streams and the synchronization context. RunSaving adds a
 * before-and-after diff of the Pictures folder. The failure tests plant a file or folder where the
 * app writes, so the save or share throws, and remove it in finally.
 */
using System.Globalization;
using Xunit;

namespace CamisaMLS.Tests;

/// <summary>
/// Runs the app as a user does: through the phone's Main, with typed lines as standard input and
/// the screen read back from standard output. The app keeps static state, so these run one at a
/// time.
/// </summary>
public class PhoneTests
{
    static string Run(string culture, params string[] lines)
    {
        // Keeps the caller's streams and context, because Phone.Main replaces the synchronization
        // context with its own UI thread.
        var (output, input, context) = (Console.Out, Console.In, SynchronizationContext.Current);
        var screen = new StringWriter();
        try
        {
            // Set before Main so the app picks its texts from this culture.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            Console.SetOut(screen);
            // Main returns once ReadLine gives null, so the end of these lines ends the run; the
            // last line needs no trailing newline.
            Console.SetIn(new StringReader(string.Join("\n", lines)));
            Phone.Main();
            return screen.ToString();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetIn(input);
            SynchronizationContext.SetSynchronizationContext(context);
        }
    }

    [Theory]
    [InlineData("en-US", "Create exclusive wallpapers with your name and number on MLS Football team jerseys!")]
    [InlineData("es-ES", "¡Crea fondos de pantalla exclusivos con tu nombre y número en las camisetas de los equipos de la MLS Football!")]
    [InlineData("de-DE", "Crie papéis de parede exclusivos com seu nome e número nas camisas dos times da MLS Football!")]
    public void StartPageSpeaksThePhoneLanguage(string culture, string text)
    {
        var screen = Run(culture);

        // The start page has background #011745 and shows the image before any other element.
        Assert.StartsWith("== MainPage #011745\nimage File: principal.png\n", screen);
        Assert.Contains($"label \"{text}\" #FFFFFF", screen);
        // FC Cincinnati is the last club button, directly above the banner ad.
        Assert.Contains("button FC Cincinnati\nad ca-app-pub-", screen);
    }

    [Fact]
    public void ClubOpensItsShirtWithAnAdAndBackReturns()
    {
        // Btn_Voltar taps Back by its x:Name, since the Spanish button text is Volver.
        var screen = Run("es-ES", "tap Inter Miami", "tap Btn_Voltar");

        var shirt = screen.IndexOf("== Camisa #FEBED6\n");
        // The screen starts with MainPage, so a shirt header can never sit at index 0; passing the
        // screen shows the whole output on failure.
        Assert.True(shirt > 0, screen);
        Assert.Contains("entry Entry_name \"INTRODUZCA SU NOMBRE AQUI\" #231F20 padrao 35\nentry Entry_nro \"10\" #231F20 padrao 370\nad ca-app-pub-0000000000000000/0000000000\nbutton Guardar\nbutton Volver\n== MainPage", screen.Substring(shirt));
        var ads = screen.Substring(0, shirt);
        Assert.EndsWith("ad: load interstitial ca-app-pub-0000000000000000/0000000000\nad: show interstitial\n", ads);
        // Splitting on the marker gives one more part than there are matches: two loads appear
        // before the shirt screen.
        Assert.Equal(2, ads.Split("ad: load interstitial").Length - 1);
    }

    [Fact]
    public void StartPageRequestsItsInterstitialOnce()
    {
        var screen = Run("en-US", "tap Inter Miami", "tap Back", "tap LA Galaxy", "tap Back");

        // Two shirt visits give three interstitial loads but only two shows.
        Assert.Equal(3, screen.Split("ad: load interstitial").Length - 1);
        Assert.Equal(2, screen.Split("ad: show interstitial").Length - 1);
    }

    /// <summary>
    /// Runs the phone and takes back the pictures it saved, removing them.
    /// </summary>
    static (string Screen, Dictionary<string, string> Saved) RunSaving(params string[] lines)
    {
        // The same folder call as SaveImageToGallery, so both resolve to the same Pictures folder.
        var pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create);
        var before = Directory.GetFiles(pictures);
        var screen = Run("en-US", lines);
        // Only files new since the snapshot count, keyed by file name with their text as the
        // value.
        var saved = Directory.GetFiles(pictures).Except(before).ToDictionary(Path.GetFileName, File.ReadAllText);
        foreach (var name in saved.Keys)
        {
            // Removed so repeated runs do not leave pictures behind.
            File.Delete(Path.Combine(pictures, name));
        }

        return (screen, saved);
    }

    [Fact]
    public void SaveAllowedWritesTheShirtToPictures()
    {
        // allow answers the permission prompt and ok answers the alert that follows.
        var (screen, saved) = RunSaving("tap Inter Miami", "type Entry_name MESSI", "type Entry_nro 7", "tap Btn_Save", "allow", "ok");

        var (name, picture) = Assert.Single(saved);
        // For example, screenshot_20240101_120000.jpg matches: eight date digits, an underscore,
        // then six time digits.
        Assert.Matches(@"^screenshot_\d{8}_\d{6}\.jpg$", name);
        Assert.Contains("label \"MESSI\" #231F20 padrao 35\nlabel \"7\" #231F20 padrao 370\n", picture);
        // The capture holds no buttons or ad, so the page hides them before the screenshot and
        // shows them again afterward.
        Assert.DoesNotContain("button", picture);
        Assert.DoesNotContain("ad ca-app", picture);
        Assert.EndsWith("permission: allow StorageWrite? (allow/deny)\nalert: Sucesss: Wallpaper saved to gallery successfully. [OK]\nad: show interstitial\n== Camisa #FEBED6\n"
            + "label \"\" #DA020E RCM2001 10\nlabel \"MESSI\" #231F20 padrao 35\nlabel \"7\" #231F20 padrao 370\nad ca-app-pub-0000000000000000/0000000000\nbutton Share\nbutton Back\n", screen);
    }

    [Fact]
    public void SaveDeniedWritesNoPicture()
    {
        var (screen, saved) = RunSaving("tap Inter Miami", "tap Save", "deny", "ok");

        Assert.Empty(saved);
        Assert.Contains("permission: allow StorageWrite? (allow/deny)\nad: show interstitial\n", screen);
    }

    [Fact]
    public void SaveThatFailsShowsTheErrorAndBringsTheButtonsBack()
    {
        // A file where the Pictures folder should be makes the save fail.
        var home = Environment.GetEnvironmentVariable("HOME");
        var fake = Directory.CreateTempSubdirectory().FullName;
        // A file named Pictures where the folder belongs makes creating that folder fail.
        File.WriteAllText(Path.Combine(fake, "Pictures"), "");
        Environment.SetEnvironmentVariable("HOME", fake);
        try
        {
            var screen = Run("en-US", "tap Inter Miami", "tap Save", "allow", "ok");

            Assert.Contains("permission: allow StorageWrite? (allow/deny)\nalert: Error: Ih Rapaz... something went wrong, restart your device and try again [OK]\nad: show interstitial\n", screen);
            Assert.EndsWith("ad ca-app-pub-0000000000000000/0000000000\nbutton Share\nbutton Back\n", screen);
        }
        finally
        {
            // HOME is restored and the temporary folder removed, so later tests use the real
            // Pictures folder.
            Environment.SetEnvironmentVariable("HOME", home);
            Directory.Delete(fake, true);
        }
    }

    /// <summary>
    /// The file the share writes under LocalApplicationData; the tests expect it gone after a
    /// share.
    /// </summary>
    static readonly string temporary = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "temp_image.jpg");

    [Fact]
    public void ShareSendsTheShirtAndResetsThePage()
    {
        var (screen, _) = RunSaving("tap Inter Miami", "type Entry_name MESSI", "type Entry_nro 7", "tap Save", "allow", "ok", "tap Share");

        var shared = screen.Substring(screen.IndexOf("share: "));
        // The phone's share sheet writes the path and type, then the file's text, which here is
        // the captured shirt screen.
        Assert.StartsWith($"share: {temporary} image/jpeg\n== Camisa #FEBED6\nlabel \"\" #DA020E RCM2001 10\nlabel \"MESSI\" #231F20 padrao 35\nlabel \"7\" #231F20 padrao 370\n== Camisa", shared);
        Assert.False(File.Exists(temporary));
        // After the share the entries go back to their placeholder and 10, and Save is shown
        // again.
        Assert.EndsWith("entry Entry_name \"PUT YOUR NAME HERE\" #231F20 padrao 35\nentry Entry_nro \"10\" #231F20 padrao 370\nad ca-app-pub-0000000000000000/0000000000\nbutton Save\nbutton Back\n", shared);
    }

    [Fact]
    public void ShareThatFailsReturnsToAWorkingStartPage()
    {
        // A folder where the shared image is written makes the share fail.
        Directory.CreateDirectory(temporary);
        try
        {
            var (screen, _) = RunSaving("tap Inter Miami", "tap Save", "allow", "ok", "tap Share", "ok", "tap LA Galaxy");

            Assert.Contains("alert: Error: Ih Rapaz... something went wrong, restart your device and try again [OK]\n== MainPage #011745\n", screen);
            // After the error the app returns to MainPage, and the next club still opens its shirt
            // page, here with background #FFFFFF.
            Assert.Contains("ad: show interstitial\n== Camisa #FFFFFF\n", screen);
        }
        finally
        {
            Directory.Delete(temporary);
        }
    }
}
