// Stand-in for the EasyStorage library on Xbox storage devices: one folder for the container under
// the user's local application-data folder, files written and read there.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public delegate void SaveAction(StreamWriter stream);

    public delegate void LoadAction(StreamReader stream);

    public interface ISaveDevice
    {
        void Save(string fileName, SaveAction saveAction);

        bool Load(string fileName, LoadAction loadAction);
    }

    public enum SaveDeviceEventResponse
    {
        Nothing,
        Prompt,
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }

        public PlayerIndex PlayerToPrompt { get; set; }
    }

    public class SharedSaveDevice : GameComponent, ISaveDevice
    {
        readonly string containerName;
        string folder;

        public SharedSaveDevice(string containerName)
            : base(null)
        {
            this.containerName = containerName;
        }

        // There is no device picker to cancel and no memory unit to unplug: never raised.
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled { add { } remove { } }

        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected { add { } remove { } }

        /// <summary>
        /// Selects the container's folder at once.
        /// </summary>
        public void PromptForDevice()
        {
            folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create), containerName);
            Directory.CreateDirectory(folder);
        }

        public void Save(string fileName, SaveAction saveAction)
        {
            using (StreamWriter writer = new StreamWriter(Path.Combine(folder, fileName)))
                saveAction(writer);
        }

        public bool Load(string fileName, LoadAction loadAction)
        {
            string path = Path.Combine(folder, fileName);
            if (!File.Exists(path))
                return false;
            using (StreamReader reader = new StreamReader(path))
                loadAction(reader);
            return true;
        }
    }
}
