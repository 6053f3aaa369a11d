/*
 * Edits the card's physical size and rendering DPI in a dialog tied to the main window. The
 * constructor fills in the localized texts and the size presets. Window_Loaded then copies the
 * card's stored preset, millimetre size and DPI into the controls, and the slider and radio
 * handlers keep the DPI property and the value labels current. Confirm and Apply both call
 * SetNewValues, which writes the preset index, DPI, pixel size and millimetre size back to
 * MainWindow.Card and redraws the background; Cancel closes without writing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EasyCreateCard4
{
    public partial class CardSize : Window
    {
        /// <summary>
        /// Assigned in the constructor before LoadLanguage runs, and LoadLanguage reads
        /// CurrentLanguage through it, so it must not be null.
        /// </summary>
        public MainWindow MainWindow { get; set; }

        /// <summary>
        /// The DPI that SetNewValues stores: the screen DPI in auto mode, or the rounded slider
        /// value in custom mode.
        /// </summary>
        public double DPI { get; set; }

        public CardSize(MainWindow main)
        {
            InitializeComponent();

            MainWindow = main;

            LoadLanguage();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The labels are written here as well as in the slider handlers, because WPF raises
            // ValueChanged only when a value actually changes.
            lbl_perso_width_value.Content = Math.Round(slid_perso_width.Value) + " " + MainWindow.CurrentLanguage[182];
            lbl_perso_height_value.Content = Math.Round(slid_perso_height.Value) + " " + MainWindow.CurrentLanguage[182];

            // Setting the index fires cb_cardsize_SelectionChanged, which loads the preset size
            // into the sliders. The stored millimetre size is assigned afterwards, so it replaces
            // the preset.
            cb_cardsize.SelectedIndex = MainWindow.Card.SelectedIndexCardSize;

            slid_perso_width.Value = MainWindow.Card.MillimeterCardSize.X;
            slid_perso_height.Value = MainWindow.Card.MillimeterCardSize.Y;

            // TransformToDevice.M11 is the horizontal scale from device-independent units to
            // pixels, so 125% scaling gives 1.25 × 96 = 120. PresentationSource.FromVisual needs
            // MainWindow to be shown; with no source this line throws.
            Matrix m = PresentationSource.FromVisual(MainWindow).CompositionTarget.TransformToDevice;
            DPI = (m.M11 * 96.0);

            // Auto mode is selected only when the stored DPI exactly matches the screen DPI; any
            // other stored value is shown as custom.
            if (DPI == MainWindow.Card.DPI)
            {
                rb_dpi_auto.IsChecked = true;
            }
            else
            {
                // Checking the radio runs rb_dpi_perso_Checked with the old slider value. Setting
                // slid_dpi.Value next fires slid_dpi_ValueChanged, which leaves DPI at the rounded
                // stored value.
                rb_dpi_perso.IsChecked = true;

                slid_dpi.Value = MainWindow.Card.DPI;
            }     
        }

        /// <summary>
        /// The seven items must stay in this order, because cb_cardsize_SelectionChanged maps
        /// indices 0–5 to fixed sizes and index 6 to the custom group.
        /// </summary>
        public void LoadLanguage()
        {
            Title = MainWindow.CurrentLanguage[169];

            lbl_cardsize.Content = MainWindow.CurrentLanguage[170];

            cb_cardsize.Items.Add(MainWindow.CurrentLanguage[172]);
            cb_cardsize.Items.Add(MainWindow.CurrentLanguage[173]);
            cb_cardsize.Items.Add(MainWindow.CurrentLanguage[174]);
            cb_cardsize.Items.Add(MainWindow.CurrentLanguage[175]);
            cb_cardsize.Items.Add(MainWindow.CurrentLanguage[176]);
            cb_cardsize.Items.Add(MainWindow.CurrentLanguage[177]);
            cb_cardsize.Items.Add(MainWindow.CurrentLanguage[178]);
            // This fires SelectionChanged, so the sliders start at 85 × 56 and the custom group
            // starts disabled.
            cb_cardsize.SelectedIndex = 1;

            gb_perso.Header = MainWindow.CurrentLanguage[179];
            lbl_perso_width.Content = MainWindow.CurrentLanguage[180];
            lbl_perso_height.Content = MainWindow.CurrentLanguage[181];

            gb_dpi.Header = MainWindow.CurrentLanguage[183];

            Matrix m = PresentationSource.FromVisual(MainWindow).CompositionTarget.TransformToDevice;
            DPI = (m.M11 * 96.0);

            // The auto radio shows the unrounded screen DPI, for example 120 at 125% scaling.
            rb_dpi_auto.Content = MainWindow.CurrentLanguage[184] + " : " + DPI.ToString();
            rb_dpi_perso.Content = MainWindow.CurrentLanguage[185] + " :";

            bt_cancel.Content = MainWindow.CurrentLanguage[60];
            bt_confirm.Content = MainWindow.CurrentLanguage[61];
            bt_apply.Content = MainWindow.CurrentLanguage[186];
        }

        /// <summary>
        /// Only index 6 unlocks the custom width and height sliders. It has no case in the switch,
        /// so the sliders keep their current values as a starting point. Indices 0–5 overwrite both
        /// sliders; for example, index 3 gives 89 × 51.
        /// </summary>
        private void cb_cardsize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cb_cardsize.SelectedIndex == 6)
            {
                gb_perso.IsEnabled = true;
            }
            else
            {
                gb_perso.IsEnabled = false;
            }
            switch (cb_cardsize.SelectedIndex)
            {
                case 0:
                    slid_perso_width.Value = 80;
                    slid_perso_height.Value = 126;
                    break;
                case 1:
                    slid_perso_width.Value = 85;
                    slid_perso_height.Value = 56;
                    break;
                case 2:
                    slid_perso_width.Value = 86;
                    slid_perso_height.Value = 56;
                    break;
                case 3:
                    slid_perso_width.Value = 89;
                    slid_perso_height.Value = 51;
                    break;
                case 4:
                    slid_perso_width.Value = 90;
                    slid_perso_height.Value = 50;
                    break;
                case 5:
                    slid_perso_width.Value = 85;
                    slid_perso_height.Value = 55;
                    break;
            }
        }

        private void slid_perso_width_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The null check skips the update when the label field is not assigned yet, such as
            // for a ValueChanged raised while InitializeComponent is still building the window.
            if (lbl_perso_width_value != null)
            {
                lbl_perso_width_value.Content = Math.Round(slid_perso_width.Value) + " " + MainWindow.CurrentLanguage[182];
            }
        }

        private void slid_perso_height_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lbl_perso_height_value != null)
            {
                lbl_perso_height_value.Content = Math.Round(slid_perso_height.Value) + " " + MainWindow.CurrentLanguage[182];
            }
        }

        private void rb_dpi_perso_Checked(object sender, RoutedEventArgs e)
        {
            slid_dpi.IsEnabled = true;

            // Custom DPI is rounded to a whole number, whereas auto DPI keeps its fractional
            // value.
            DPI = Math.Round(slid_dpi.Value);
        }

        private void rb_dpi_auto_Checked(object sender, RoutedEventArgs e)
        {
            // If this fires while InitializeComponent runs, slid_dpi and MainWindow may still be
            // null. The guards skip those steps, and LoadLanguage computes DPI afterwards.
            if (slid_dpi != null)
            {
                slid_dpi.IsEnabled = false;
            }
            if (MainWindow != null)
            {
                Matrix m = PresentationSource.FromVisual(MainWindow).CompositionTarget.TransformToDevice;
                DPI = (m.M11 * 96.0);
            }
        }

        private void slid_dpi_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lbl_dpi_value != null)
            {
                lbl_dpi_value.Content = (Math.Round(slid_dpi.Value)).ToString();
            }

            // DPI follows every slider change, including changes made from code such as the one in
            // Window_Loaded.
            DPI = Math.Round(slid_dpi.Value);
        }

        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            // Confirm writes and then closes; Apply writes and keeps the dialog open for further
            // edits.
            SetNewValues();

            Close();
        }

        private void bt_apply_Click(object sender, RoutedEventArgs e)
        {
            SetNewValues();
        }

        private void SetNewValues()
        {
            MainWindow.Card.SelectedIndexCardSize = cb_cardsize.SelectedIndex;

            MainWindow.Card.DPI = DPI;

            // The pixel size is derived from the millimetre sliders and the local DPI through
            // Utils.GetDpiLength, so it matches the DPI stored just above. The millimetre size is
            // also kept so the dialog can reload it later.
            MainWindow.Card.CardSize = new Point(Utils.GetDpiLength(slid_perso_width.Value, DPI), Utils.GetDpiLength(slid_perso_height.Value, DPI));
            MainWindow.Card.MillimeterCardSize = new Point(slid_perso_width.Value, slid_perso_height.Value);

            // The background is redrawn last, once the new size and DPI are in place.
            MainWindow.bgControl.DrawBackground(MainWindow.bgControl.BackgroundImage);
        }
    }
}
