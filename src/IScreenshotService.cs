/*
 * Contract for capturing the screen as bytes, sharing a file and saving an image.
 */
namespace CamisaMLS;

public interface IScreenshotService
{
    Task<byte[]> CaptureScreenshotAsync();
    Task ShareImage(string filePath, string contentType);
    Task SaveImageToGallery(byte[] imageData, string fileName);
}
