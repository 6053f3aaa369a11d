/*
 * Activation window with buttons to quit the application, open the Activation dialog, or open the
 * address held in the language table. Its texts load in the constructor from
 * MainWindow.CurrentLanguage. The website label brightens on hover and returns to its base colour
 * when the mouse leaves.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour SplashActivation.xaml
    /// </summary>
    public partial class SplashActivation : Window
    {
        #region// PROPERTIES        
        public MainWindow MainWindow { get; set; }
        #endregion// PROPERTIES

        #region CONSTRUCTOR
        public SplashActivation(MainWindow main)
        {
            InitializeComponent();
            MainWindow = main;
            LoadLanguage();
        }
        #endregion// CONSTRUCTOR



        #region// EVENTS
        private void LoadLanguage()
        {
            this.lbl_desc.Text = MainWindow.CurrentLanguage[335];
            this.lbl_quit.Content = MainWindow.CurrentLanguage[12];
            this.lbl_activate.Content = MainWindow.CurrentLanguage[200];
            this.lbl_website.Content = MainWindow.CurrentLanguage[381];
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void bt_quit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole application, not only this window.
            Application.Current.Shutdown();
        }

        private void bt_activate_Click(object sender, RoutedEventArgs e)
        {

            Activation activation = new Activation(MainWindow);
            // Modal call: this window waits until the Activation dialog closes and stays open
            // afterwards.
            activation.ShowDialog();
        }

        private void lbl_website_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Process.Start receives the localized string itself and lets the system open it.
            Process.Start(MainWindow.CurrentLanguage[385]);
        }

        private void lbl_website_MouseEnter(object sender, MouseEventArgs e)
        {
            lbl_website.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 206, 255));
        }

        private void lbl_website_MouseLeave(object sender, MouseEventArgs e)
        {
            lbl_website.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 160, 209));
        }
        #endregion// EVENTS
    }
}
