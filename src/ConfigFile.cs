/*
 * Persists user settings as XML in config.xml inside an ECC4_Config folder under local application
 * data. FirstLoad records whether the file already existed. LoadConfig then either creates an
 * empty file on first run or deserializes a ConfigElement and applies its language, and SaveConfig
 * serializes the current ConfigElement back. FirstLoad must run before LoadConfig, because
 * LoadConfig chooses between reading and creating based on AlreadyLaunched. Errors are reported in
 * message boxes rather than thrown.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows;

namespace EasyCreateCard4
{
    public class ConfigFile
    {
        public MainWindow MainWindow { get; set; }

        public bool AlreadyLaunched { get; set; }

        public string ConfigPath { get; set; }

        public ConfigElement ConfigProperties { get; private set; }

        /// <summary>
        /// These are kept as fields so the catch blocks can close a stream left open by a failed
        /// read or write.
        /// </summary>
        XmlSerializer xml;
        FileStream fs;

        string directoryPath;

        public ConfigFile(MainWindow main)
        {
            MainWindow = main;

            ConfigPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\ECC4_Config\config.xml";

            directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\ECC4_Config";

            // A default element exists before any load, so SaveConfig has something to write even
            // when nothing was read.
            ConfigProperties = new ConfigElement();

            ConfigProperties.MainWindow = MainWindow;

            ConfigProperties.Language = "Fr";
        }

        public void FirstLoad()
        {
            // Only sets the flag when the file exists; it never clears it.
            if (File.Exists(ConfigPath))
            {
                AlreadyLaunched = true;
            }
        }

        public void LoadConfig()
        {
            try
            {
                if (AlreadyLaunched)
                {
                    // The file existed at FirstLoad but is missing now: the user is told, the
                    // folder and an empty file are recreated, and the default properties are kept.
                    if (!File.Exists(ConfigPath))
                    {
                        MessageBox.Show(MainWindow.CurrentLanguage[295], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);

                        if (!Directory.Exists(directoryPath))
                        {
                            Directory.CreateDirectory(directoryPath);
                        }

                        // File.Create creates or truncates the file, and the stream is closed at
                        // once so later opens are not blocked.
                        FileStream newFile = File.Create(ConfigPath);
                        newFile.Close();

                        return;
                    }

                    // Chargement Config
                    fs = File.Open(ConfigPath, FileMode.Open);
                    xml = new XmlSerializer(typeof(ConfigElement));

                    ConfigProperties = (ConfigElement)xml.Deserialize(fs);
                    // MainWindow is marked XmlIgnore, so it is null after deserialization and must
                    // be rebound before LoadProperties uses it.
                    ConfigProperties.MainWindow = MainWindow;

                    ConfigProperties.LoadProperties();

                    fs.Close();
                }
                else
                {
                    // On first launch only the folder and an empty file are made; nothing is read,
                    // so the default properties stay.
                    if (!Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }

                    FileStream newFile = File.Create(ConfigPath);
                    newFile.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(MainWindow.CurrentLanguage[294] + Environment.NewLine + ex.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);

                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public void SaveConfig()
        {
            try
            {
                // Writing requires the file made by LoadConfig; if it is missing, the user is told
                // and nothing is written.
                if (!File.Exists(ConfigPath))
                {
                    MessageBox.Show(MainWindow.CurrentLanguage[295], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);

                    return;
                }

                fs = File.Open(ConfigPath, FileMode.Open);
                xml = new XmlSerializer(typeof(ConfigElement));

                xml.Serialize(fs, ConfigProperties);
                fs.Close();

            }
            catch (Exception ex)
            {
                MessageBox.Show(MainWindow.CurrentLanguage[296] + Environment.NewLine + ex.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);

                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
    }

    /// <summary>
    /// XmlSerializer needs the public parameterless constructor below and writes only public
    /// read/write properties, which here is just Language.
    /// </summary>
    [Serializable]
    public class ConfigElement
    {
        [XmlIgnore]
        public MainWindow MainWindow { get; set; }

        public string Language { get; set; }

        public ConfigElement() { }

        public void LoadProperties()
        {
            // Only "Fr" and "En" switch the splash screen's text set; any other value leaves it
            // unchanged.
            switch (Language)
            {
                case "Fr":
                    MainWindow.SplashScreen.CurrentLanguage = MainWindow.SplashScreen.Languages.FrenchTextes;
                    break;
                case "En":
                    MainWindow.SplashScreen.CurrentLanguage = MainWindow.SplashScreen.Languages.EnglishTextes;
                    break;
            }
        }
    }
}
