// Stand-in for the phone's share sheet (MAUI Essentials' Share): it writes the shared file's path,
// content type and content.
namespace CamisaMLS;

class PhoneShare : IShare
{
    public Task RequestAsync(ShareFileRequest request)
    {
        Console.WriteLine($"share: {request.File.FullPath} {request.File.ContentType}");
        Console.Write(File.ReadAllText(request.File.FullPath));
        return Task.CompletedTask;
    }

    public Task RequestAsync(ShareTextRequest request) => throw new NotSupportedException();

    public Task RequestAsync(ShareMultipleFilesRequest request) => throw new NotSupportedException();
}
