// Stand-in for the Xam.Plugin.Media plug-in (CrossMedia.PickPhotoAsync): the picked photo is the host's file (HostDevices.PhotoFile), none = cancelled, for running the app here.
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public class PickMediaOptions { }

    public class MediaFile
    {
        public MediaFile(string path) { Path = path; }
        public string Path { get; }
    }

    public interface IMedia
    {
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        class Impl : IMedia
        {
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
            {
                var f = Android.Runtime.HostDevices.PhotoFile;
                return Task.FromResult(f == null ? null : new MediaFile(f));
            }
        }

        public static IMedia Current { get; } = new Impl();
    }
}
