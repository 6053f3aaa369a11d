/*
 * Startup window that builds the language tables, defaulting to French. On load it creates the
 * main window, links it back to this screen and to Utils, runs the configuration load and save,
 * and shows it.
 */
using System.Windows;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        #region// PROPERTIES
        public Language Languages { get; private set; }
        public string[] CurrentLanguage { get; set; }
        public MainWindow MainWindow { get; set; }
        public ConfigFile Config { get; private set; }
        #endregion// PROPERTIES

        #region CONSTRUCTOR
        public SplashScreen()
        {
            InitializeComponent();
            Languages = new Language();
            Languages.InitializeLanguages();
            CurrentLanguage = Languages.FrenchTextes;
        }
        #endregion// CONSTRUCTOR 

        #region// EVENTS
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow = new MainWindow();
            MainWindow.SplashScreen = this;

            Utils.MainWindow = MainWindow;

            Config = new ConfigFile(MainWindow);
            Config.FirstLoad();
            MainWindow.CurrentLanguage = CurrentLanguage;
            Config.LoadConfig();
            Config.SaveConfig();
            // Assigned again after LoadConfig so the main window and the label use whatever
            // CurrentLanguage holds once the configuration is read.
            MainWindow.CurrentLanguage = CurrentLanguage;
            this.lbl_develop.Content = CurrentLanguage[0];
            MainWindow.Show();
        }
        #endregion// EVENTS
    }
}
