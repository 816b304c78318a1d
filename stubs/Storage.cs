// Stand-in for XNA's Microsoft.Xna.Framework.Storage on the Xbox 360: the storage device is this
// machine's disk, and each container is a folder under the user's local data folder.
using System;
using IOPath = System.IO.Path;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected => true;

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(IOPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ranger", titleName));
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path { get; }

        internal StorageContainer(string path)
        {
            Path = path;
            System.IO.Directory.CreateDirectory(path);
        }

        public void Dispose() { }
    }
}
