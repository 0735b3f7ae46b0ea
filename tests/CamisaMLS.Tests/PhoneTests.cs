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
        var (output, input, context) = (Console.Out, Console.In, SynchronizationContext.Current);
        var screen = new StringWriter();
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            Console.SetOut(screen);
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

        Assert.StartsWith("== MainPage #011745\nimage File: principal.png\n", screen);
        Assert.Contains($"label \"{text}\" #FFFFFF", screen);
        Assert.Contains("button FC Cincinnati\nad ca-app-pub-", screen);
    }

    [Fact]
    public void ClubOpensItsShirtWithAnAdAndBackReturns()
    {
        var screen = Run("es-ES", "tap Inter Miami", "tap Btn_Voltar");

        var shirt = screen.IndexOf("== Camisa #FEBED6\n");
        Assert.True(shirt > 0, screen);
        Assert.Contains("entry Entry_name \"INTRODUZCA SU NOMBRE AQUI\" #231F20 padrao 35\nentry Entry_nro \"10\" #231F20 padrao 370\nad ca-app-pub-0000000000000000/0000000000\nbutton Guardar\nbutton Volver\n== MainPage", screen.Substring(shirt));
        var ads = screen.Substring(0, shirt);
        Assert.EndsWith("ad: load interstitial ca-app-pub-0000000000000000/0000000000\nad: show interstitial\n", ads);
        Assert.Equal(2, ads.Split("ad: load interstitial").Length - 1);
    }

    [Fact]
    public void StartPageRequestsItsInterstitialOnce()
    {
        var screen = Run("en-US", "tap Inter Miami", "tap Back", "tap LA Galaxy", "tap Back");

        Assert.Equal(3, screen.Split("ad: load interstitial").Length - 1);
        Assert.Equal(2, screen.Split("ad: show interstitial").Length - 1);
    }
}
