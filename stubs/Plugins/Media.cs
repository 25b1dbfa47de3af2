// Stand-in for Xam.Plugin.Media (the phone's camera and photo gallery), which no registry here
// serves. Only the members the app calls. Both ask on the console for the path of a photo file;
// an empty answer is a cancel.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
    }

    public class MediaFile : IDisposable
    {
        readonly string path;

        public MediaFile(string path)
        {
            this.path = path;
        }

        public Stream GetStream() => File.OpenRead(path);

        /// <summary>Nothing is held here: each stream from GetStream is its caller's to close.</summary>
        public void Dispose()
        {
        }
    }
}

namespace Plugin.Media
{
    public class CrossMedia
    {
        static readonly CrossMedia current = new CrossMedia();

        public static CrossMedia Current => current;

        public bool IsTakePhotoSupported => true;

        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(AskForPhoto("Camera"));

        public Task<MediaFile> PickPhotoAsync() => Task.FromResult(AskForPhoto("Gallery"));

        static MediaFile AskForPhoto(string device)
        {
            while (true)
            {
                Console.WriteLine($"{device}: path of a photo file (empty = cancel)?");
                string path = Console.ReadLine()?.Trim();
                if (string.IsNullOrEmpty(path))
                {
                    return null;
                }
                if (File.Exists(path))
                {
                    return new MediaFile(path);
                }
                Console.WriteLine($"{device}: no file at {path}");
            }
        }
    }
}
