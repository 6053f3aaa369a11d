/*
 * A panel for switching the card background gradient on or off and choosing a linear or a radial
 * gradient. Each choice is written into the shared CardBackground, and the preview is then redrawn
 * through MainWindow.bgControl. The two enable check boxes act as a pair: checking one clears the
 * other, disables the other's editor button and loads that kind's stored gradient into MainColor.
 * Captions come from MainWindow.CurrentLanguage by numeric index, so the window's language table
 * must already be set when the constructor runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace EasyCreateCard4
{
    public partial class BackgroundColorControl : UserControl
    {
        /// <summary>
        /// Owning window; it supplies the language table and the bgControl whose preview is redrawn
        /// after every change.
        /// </summary>
        public MainWindow MainWindow { get; set; }
        /// <summary>
        /// Background being edited; every handler that touches it does nothing while it is null.
        /// </summary>
        public CardBackground CardBackground { get; set; }

        /// <summary>
        /// Both references are stored before LoadLanguage, which reads MainWindow.CurrentLanguage.
        /// </summary>
        public BackgroundColorControl(MainWindow main, CardBackground cardBg)
        {
            this.InitializeComponent();
            this.MainWindow = main;
            this.CardBackground = cardBg;
            this.LoadLanguage();
        }

        public void LoadLanguage()
        {
            // Labels are looked up by index in the current language table; index 100 labels both
            // editor buttons and index 103 labels both enable boxes.
            this.lbl_top.Content = this.MainWindow.CurrentLanguage[387] + " :";
            this.gb_properties.Header = this.MainWindow.CurrentLanguage[27];
            this.ep_properties.Header = this.MainWindow.CurrentLanguage[18];
            this.bt_lineargradient.Content = this.MainWindow.CurrentLanguage[100];
            this.bt_radialgradient.Content = this.MainWindow.CurrentLanguage[100];
            this.gb_lineargradient.Header = this.MainWindow.CurrentLanguage[101];
            this.gb_radialgradient.Header = this.MainWindow.CurrentLanguage[102];
            this.cb_enablelinear.Content = this.MainWindow.CurrentLanguage[103];
            this.cb_enableradial.Content = this.MainWindow.CurrentLanguage[103];
            this.cb_activategradient.Content = this.MainWindow.CurrentLanguage[388];
        }

        private void cb_enablelinear_Click(object sender, RoutedEventArgs e)
        {
            if (this.CardBackground != null)
            {
                // Loads the stored linear gradient, locks the radial editor and unchecks the
                // radial box, so only one gradient kind stays active.
                this.CardBackground.MainColor = this.CardBackground.LinearGradientTemp;
                this.bt_radialgradient.IsEnabled = false;
                this.bt_lineargradient.IsEnabled = true;
                this.cb_enableradial.IsChecked = false;
                this.CardBackground.GradientType = GradientType.Linear;
                // Redraws from the current preview source; the `as` cast yields null when that
                // source is not a BitmapSource.
                this.MainWindow.bgControl.DrawBackground(this.MainWindow.bgControl.img_preview.Source as System.Windows.Media.Imaging.BitmapSource);
            }
        }

        private void cb_enableradial_Click(object sender, RoutedEventArgs e)
        {
            if (this.CardBackground != null)
            {
                // Mirror of the linear handler: loads the stored radial gradient and locks out the
                // linear side.
                this.CardBackground.MainColor = this.CardBackground.RadialGradientTemp;
                this.bt_lineargradient.IsEnabled = false;
                this.bt_radialgradient.IsEnabled = true;
                this.cb_enablelinear.IsChecked = false;
                this.CardBackground.GradientType = GradientType.Radial;
                this.MainWindow.bgControl.DrawBackground(this.MainWindow.bgControl.img_preview.Source as System.Windows.Media.Imaging.BitmapSource);
            }
        }

        private void bt_radialgradient_Click(object sender, RoutedEventArgs e)
        {
            RadialGradientEditor editor = new RadialGradientEditor(this.MainWindow);
            // ShowDialog blocks until the editor closes; the editor receives the main window, not
            // this control.
            editor.ShowDialog();
        }

        private void bt_lineargradient_Click(object sender, RoutedEventArgs e)
        {
            LinearGradientEditor editor = new LinearGradientEditor(this.MainWindow);
            editor.ShowDialog();
        }

        private void cb_activategradient_Checked(object sender, RoutedEventArgs e)
        {
            if (this.CardBackground != null)
            {
                this.gb_properties.IsEnabled = true;
                // Linear is used when its box is checked; in every other case, including when
                // neither box is checked, the type becomes Radial.
                if (this.cb_enablelinear.IsChecked.Value)
                {
                    this.CardBackground.GradientType = GradientType.Linear;
                }
                else
                {
                    this.CardBackground.GradientType = GradientType.Radial;
                }
                this.MainWindow.bgControl.DrawBackground(this.MainWindow.bgControl.img_preview.Source as System.Windows.Media.Imaging.BitmapSource);
            }
        }

        private void cb_activategradient_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.CardBackground != null)
            {
                // Turning the gradient off disables the property group and sets the type to None
                // before the redraw.
                this.gb_properties.IsEnabled = false;
                this.CardBackground.GradientType = GradientType.None;
                this.MainWindow.bgControl.DrawBackground(this.MainWindow.bgControl.img_preview.Source as System.Windows.Media.Imaging.BitmapSource);
            }
        }
    }
}
