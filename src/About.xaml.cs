/*
 * Shows an about dialog whose caption and labels come from the main window's current language
 * table once the window has loaded. A website label acts as a hover-highlighted link that opens a
 * fixed address when clicked.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour About.xaml
    /// </summary>
    public partial class About : Window
    {
        public MainWindow MainWindow { get; set; }

        public About(MainWindow main)
        {
            this.InitializeComponent();
            this.MainWindow = main;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadLanguage();
        }

        /// <summary>
        /// Loads the software language.
        /// </summary>
        private void LoadLanguage()
        {
            this.Title = this.MainWindow.CurrentLanguage[134];
            lbl_copyright.Content = this.MainWindow.CurrentLanguage[135];
            // Entry 0 is the developer credit. It is stored without a final period, so one is
            // appended here.
            lbl_developer.Content = this.MainWindow.CurrentLanguage[0] + ".";
            lbl_currentversion.Content = this.MainWindow.CurrentLanguage[136];
        }

        private void lbl_website_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example");
        }

        private void lbl_website_MouseEnter(object sender, MouseEventArgs e)
        {
            // Entering brightens the link colour and MouseLeave restores the darker shade. The two
            // handlers work as a pair; without either one the highlight would stick.
            lbl_website.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 206, 255));
        }

        private void lbl_website_MouseLeave(object sender, MouseEventArgs e)
        {
            lbl_website.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 160, 209));
        }
    }
}
