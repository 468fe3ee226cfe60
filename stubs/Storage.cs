// Stand-in for Microsoft.Xna.Framework.Storage (the Xbox 360 storage device), which MonoGame
// does not have: a working replacement on real files. The device is the folder named by the
// environment variable STORAGE_DEVICE_PATH (by default "StorageDevice" in the user's data
// folder); a container is a sub-folder of it by the container's name.
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// The storage device: one folder on this machine.
    /// </summary>
    public class StorageDevice
    {
        string path;

        StorageDevice(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// There is one device, so it is chosen at once and the callback runs before this returns.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(state);
            if (callback != null)
                callback(result);
            return result;
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            string path = Environment.GetEnvironmentVariable("STORAGE_DEVICE_PATH");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StorageDevice");
            return new StorageDevice(path);
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(displayName);
            if (callback != null)
                callback(result);
            return result;
        }

        /// <summary>
        /// Opens the container's folder, creating it when it is new.
        /// </summary>
        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            string folder = Path.Combine(path, (string)result.AsyncState);
            Directory.CreateDirectory(folder);
            return new StorageContainer(folder);
        }
    }

    /// <summary>
    /// A container: the files in one folder of the device.
    /// </summary>
    public class StorageContainer : IDisposable
    {
        string folder;

        public StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        public void Dispose()
        {
        }
    }
}
