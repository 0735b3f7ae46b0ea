/*
 * Captures the screen as JPEG bytes, hands a file to the platform share sheet and writes bytes
 * into the user's Pictures folder. The three methods keep no state and need no call order.
 */
namespace CamisaMLS;

public class ScreenshotService : IScreenshotService
{
    public async Task<byte[]> CaptureScreenshotAsync()
    {
        var screenshot = await Screenshot.Default.CaptureAsync();
        using var image = new MemoryStream();
        await screenshot.CopyToAsync(image, ScreenshotFormat.Jpeg);
        return image.ToArray();
    }

    public Task ShareImage(string filePath, string contentType) =>
        Share.Default.RequestAsync(new ShareFileRequest { File = new ShareFile(filePath, contentType) });

    public Task SaveImageToGallery(byte[] imageData, string fileName)
    {
        // Create makes the folder when it is missing; a plain file at that path makes this step
        // throw, which the failing-save test relies on.
        var pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create);
        // An existing file with the same name is overwritten.
        return File.WriteAllBytesAsync(Path.Combine(pictures, fileName), imageData);
    }
}
