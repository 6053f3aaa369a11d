/*
 * Dialog that presents an available update from an Updating object and lets the user download it
 * now or later. Captions come from CurrentLanguage. The release date, notes and download link come
 * from the English or French update content, chosen by the configured language code "En" or "Fr";
 * any other code leaves those parts out. Downloading opens UpdateDownloading modally with the link
 * and a progress caption.
 */
using System.Windows;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour UpdateForm.xaml
    /// </summary>
    public partial class UpdateForm : Window
    {
        #region// PROPERTIES
        public Updating Update { get; set; }
        public MainWindow MainWindow { get; set; }
        #endregion// PROPERTIES

        #region CONSTRUCTOR
        public UpdateForm(MainWindow main, Updating content)
        {
            InitializeComponent();
            this.MainWindow = main;
            Update = content;
        }
        #endregion// CONSTRUCTOR

        #region// EVENTS
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = MainWindow.CurrentLanguage[363];
            this.txt_update.Text = MainWindow.CurrentLanguage[356];
            this.bt_download_late.Content = MainWindow.CurrentLanguage[358];
            this.bt_download_now.Content = MainWindow.CurrentLanguage[357];
            this.gb_update.Header = MainWindow.CurrentLanguage[359];
            this.lbl_version.Content = MainWindow.CurrentLanguage[360] + Update.Content.Version;
            this.lbl_releasedate.Content = MainWindow.CurrentLanguage[361];
            // Appends the release date to the localized caption only for the two known language
            // codes.
            if (MainWindow.SplashScreen.Config.ConfigProperties.Language == "En")
            {
                this.lbl_releasedate.Content = string.Concat(this.lbl_releasedate.Content, Update.Content.UpdateContentEN.ReleaseDate);
            }
            else if (MainWindow.SplashScreen.Config.ConfigProperties.Language == "Fr")
            {
                this.lbl_releasedate.Content = string.Concat(this.lbl_releasedate.Content, Update.Content.UpdateContentFR.ReleaseDate);
            }
            this.lbl_description.Content = MainWindow.CurrentLanguage[362];
            if (MainWindow.SplashScreen.Config.ConfigProperties.Language == "En")
            {
                // AppendText adds the notes after the box's existing content.
                this.rtxt_description.AppendText(Update.Content.UpdateContentEN.Notes);
            }
            else if (MainWindow.SplashScreen.Config.ConfigProperties.Language == "Fr")
            {
                this.rtxt_description.AppendText(Update.Content.UpdateContentFR.Notes);
            }
        }

        private void bt_download_late_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }        

        private void bt_download_now_Click(object sender, RoutedEventArgs e)
        {
            string link = "";
            if (MainWindow.SplashScreen.Config.ConfigProperties.Language == "En")
            {
                link = Update.Content.UpdateContentEN.DownloadLink;
            }
            else if (MainWindow.SplashScreen.Config.ConfigProperties.Language == "Fr")
            {
                link = Update.Content.UpdateContentFR.DownloadLink;
            }
            // Progress caption is built from the localized text, a space, the update version and a
            // colon.
            string progressText = MainWindow.CurrentLanguage[364] + " " + Update.Content.Version + " :";
            UpdateDownloading downloadForm = new UpdateDownloading(MainWindow, this, Update, link, progressText);
            // Receives this form along with the link and caption, and is shown modally, so this
            // form stays open until the download window closes.
            downloadForm.ShowDialog();
        }
        #endregion// EVENTS
    }
}
