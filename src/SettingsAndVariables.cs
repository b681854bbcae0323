/*
 * Holds the user settings as public fields, which the XmlSerializer writes to "settings.xml" on
 * the shared save device, together with a static instance shared by the rest of the game. The game
 * class hands over the device with SetSaveDevice. Save and Load act only once both the device and
 * an active gamer exist, and they do nothing otherwise. When loading fails or yields nothing, Load
 * creates defaults and saves them immediately, so GetInstance returns null only until a Load has
 * run with a device and a gamer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EasyStorage;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace AstroMatchLite
{
    [Serializable]
    public class Settings
    {
        public string MediaPath = "Content\\";
        public int Versione = 1;
        public string WindowTitle = Strings.GameName;
        public int ScreenWidth = 1280;
        public int ScreenHeight=720;
        public bool Vibrazione =  true;
        public int VolumeMusica = 100;
        public int VolumeEffetti = 100;
        public List<LivelloGamer> Utenti = new List<LivelloGamer>();

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the object.
        /// </summary>
        public Settings()
        {
        }
    
        private static Settings settings = null;
        private static ISaveDevice saveDevice;

        public static void SetSaveDevice(ISaveDevice saveDevice)
        {
            Settings.saveDevice = saveDevice;
        }

        public static void Save()
        {
            // Without a device or an active gamer the save is skipped silently.
            if ((saveDevice != null) && (AstroMatchLite.ActiveGamer != null))
              saveDevice.Save("settings.xml", SaveSettings);
        }

        public static void Load()
        {
            if ((saveDevice != null) && (AstroMatchLite.ActiveGamer != null))
            {
                // When the file can't be loaded or read, defaults are created and written at once.
                if (!saveDevice.Load("settings.xml", LoadSettings) || settings == null)
                {
                    settings = new Settings();
                    Settings.Save();                    
                }
            }
        }

        /// <summary>
        /// A deserialize failure is swallowed and leaves the previous instance in place; Load makes
        /// defaults when there is none.
        /// </summary>
        private static void LoadSettings(StreamReader reader)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                // The XML is read from the underlying stream; a result of another type becomes
                // null through the as cast.
                settings = serializer.Deserialize(reader.BaseStream) as Settings;
            }
            catch(Exception) { };
        }

        public static Settings GetInstance()
        {
            // Returns the shared instance without loading it, so the result is null until Load has
            // run.
            return settings;
        }
        private static void SaveSettings(StreamWriter writer)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                // The current shared instance is written, and any serialization exception is
                // discarded.
                serializer.Serialize(writer.BaseStream, settings);
            }
            catch (Exception) { };
        }
    }

 }
