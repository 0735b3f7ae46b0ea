// Stand-in for Microsoft.Maui.MauiApplication, MAUI's Android application class, which the plain
// net10.0 build lacks. As Android's start does, OnCreate builds the MauiApp and keeps its services
// and its application.
namespace Microsoft.Maui;

public abstract class MauiApplication
{
    public static MauiApplication Current { get; private set; }

    public IServiceProvider Services { get; private set; }

    public IApplication Application { get; private set; }

    protected MauiApplication() => Current = this;

    protected abstract MauiApp CreateMauiApp();

    public virtual void OnCreate()
    {
        Services = CreateMauiApp().Services;
        Application = Services.GetRequiredService<IApplication>();
    }
}
