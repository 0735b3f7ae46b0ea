/*
 * Builds the MauiApp with the ad plugin hooked in and registers the screenshot service.
 */
using Plugin.MauiMTAdmob;

namespace CamisaMLS;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiMTAdmob();

        // Singleton, so every resolve returns the same ScreenshotService.
        builder.Services.AddSingleton<IScreenshotService, ScreenshotService>();

        return builder.Build();
    }
}
