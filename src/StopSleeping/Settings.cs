/*
 * Keeps the Sleep and Saver flags in one shared instance and stores them in Setting.xml under
 * App.WorkPath. LoadSetting walks the file and hands the root element to GetSettings, which reads
 * child elements until </Settings>. SaveSetting rewrites the whole file with Version, Sleep and
 * Saver. Both swallow every exception, so a missing file leaves the flags as they were (false on a
 * fresh instance) and a failed save goes unreported.
 */
using ControlLibrary;
using System;
using System.Xml;
using System.IO;

namespace StopSleeping.Properties
{
    internal sealed class Settings : ViewModelBase
    {
        private const string _strFileName = "Setting.xml";

        /// <summary>
        /// The single instance App and MainWindow share through Default.
        /// </summary>
        private static Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        public bool Sleep { get; set; }
        public bool Saver { get; set; }

        /// <summary>
        /// Read from the file but not used further here; saving writes App.VerInfo.VersionNum
        /// instead.
        /// </summary>
        private int Version;

        public Settings()
        {
        }

        public void SaveSetting()
        {
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "    "
            };

            string strFileName = Path.Combine(App.WorkPath, _strFileName);

            try
            {
                using (XmlWriter writer = XmlWriter.Create(strFileName, settings))
                {
                    writer.WriteStartElement("Settings");
                    // Booleans go out as True or False through string interpolation.
                    writer.WriteElementString("Version", $"{App.VerInfo.VersionNum}");

                    writer.WriteElementString("Sleep", $"{Sleep}");
                    writer.WriteElementString("Saver", $"{Saver}");

                    writer.WriteEndElement();
                }
            }
            catch
            { }
        }

        public void LoadSetting()
        {
            string strFileName = Path.Combine(App.WorkPath, _strFileName);

            try
            {
                using (XmlReader reader = XmlReader.Create(strFileName))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // The first element reached is the root; GetSettings consumes
                            // everything up to </Settings>, after which the outer loop reads on to
                            // the end of the file.
                            GetSettings(reader);
                        }
                    }
                }
            }
            catch
            { }
        }

        private void GetSettings(XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.EndElement) &&
                     (reader.Name == "Settings"))
                    break;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "Version":
                            // CheckValue receives the element text together with the current value
                            // of the field.
                            Version = Libs.CheckValue(reader.ReadString(), Version);
                            break;

                        case "Sleep":
                            Sleep = Libs.CheckValue(reader.ReadString(), Sleep);
                            break;

                        case "Saver":
                            Saver = Libs.CheckValue(reader.ReadString(), Saver);
                            break;

                        default:
                            break;
                    }
                }
            }
        }

    }
}
