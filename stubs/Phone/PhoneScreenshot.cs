// Stand-in for the phone's screen capture (MAUI Essentials' Screenshot). The phone has no
// renderer, so a capture holds the current screen as the phone writes it, as UTF-8 text.
using System.Text;

namespace CamisaMLS;

class PhoneScreenshot : IScreenshot
{
    public bool IsCaptureSupported => true;

    public Task<IScreenshotResult> CaptureAsync() => Task.FromResult<IScreenshotResult>(new Capture(Phone.Screen()));

    class Capture(string screen) : IScreenshotResult
    {
        public int Width => screen.Split('\n').Max(line => line.Length);

        public int Height => screen.Split('\n').Length;

        public Task<Stream> OpenReadAsync(ScreenshotFormat format, int quality) => Task.FromResult<Stream>(new MemoryStream(Encoding.UTF8.GetBytes(screen)));

        public Task CopyToAsync(Stream destination, ScreenshotFormat format, int quality) => destination.WriteAsync(Encoding.UTF8.GetBytes(screen)).AsTask();
    }
}
