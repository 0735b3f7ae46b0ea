// Stand-in for the app's Android MainApplication: the phone's application, which builds the app
// through MauiProgram as on the phone.
namespace CamisaMLS;

public class MainApplication : MauiApplication
{
    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
