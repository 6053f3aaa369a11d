/*
 * An options dialog for the interface language and the card's grid value. On load it maps the
 * saved language code to the combo index (Fr 0, En 1) and shows the current grid value. On confirm
 * it maps the index back, swaps MainWindow.CurrentLanguage, relabels the main window, saves the
 * configuration and closes. Cancel closes without changing anything.
 */
using System.Windows;

namespace EasyCreateCard4
{
    public partial class Options : Window
    {
        public MainWindow MainWindow { get; set; }

        public Options(MainWindow main)
        {
            InitializeComponent();
            this.MainWindow = main;
            this.LoadLanguage();
        }

        public void LoadLanguage()
        {
            this.Title = this.MainWindow.CurrentLanguage[164];
            this.gb_general.Header = this.MainWindow.CurrentLanguage[293];
            this.lbl_language.Content = this.MainWindow.CurrentLanguage[160];
            // The list is rebuilt so that language names show in the current language; its order
            // must match the indexes used in Window_Loaded and bt_confirm_Click.
            this.cb_language.Items.Clear();
            this.cb_language.Items.Add(this.MainWindow.CurrentLanguage[161]);
            this.cb_language.Items.Add(this.MainWindow.CurrentLanguage[162]);
            this.lbl_gridvalue.Content = this.MainWindow.CurrentLanguage[313];
            this.bt_cancel.Content = this.MainWindow.CurrentLanguage[60];
            this.bt_confirm.Content = this.MainWindow.CurrentLanguage[61];
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any other saved code leaves the combo with no selection.
            if (this.MainWindow.SplashScreen.Config.ConfigProperties.Language == "Fr")
            {
                this.cb_language.SelectedIndex = 0;
            }
            else if (this.MainWindow.SplashScreen.Config.ConfigProperties.Language == "En")
            {
                this.cb_language.SelectedIndex = 1;
            }
            this.nud_gridvalue.Value = this.MainWindow.Card.GridValue;
        }

        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            // With no selection (-1), neither case matches and the language stays unchanged.
            switch (this.cb_language.SelectedIndex)
            {
                case 0:
                    this.MainWindow.CurrentLanguage = this.MainWindow.SplashScreen.Languages.FrenchTextes;
                    this.MainWindow.SplashScreen.Config.ConfigProperties.Language = "Fr";
                    break;
                case 1:
                    this.MainWindow.CurrentLanguage = this.MainWindow.SplashScreen.Languages.EnglishTextes;
                    this.MainWindow.SplashScreen.Config.ConfigProperties.Language = "En";
                    break;
            }

            // An empty number box falls back to a grid value of 0.1.
            if (this.nud_gridvalue.Value.HasValue)
            {
                this.MainWindow.Card.GridValue = (double)this.nud_gridvalue.Value;
            }
            else this.MainWindow.Card.GridValue = 0.1f;
            
            this.MainWindow.LoadLanguage();
            // Saves the language code set above into the configuration.
            this.MainWindow.SplashScreen.Config.SaveConfig();
            this.Close();
        }
    }
}
