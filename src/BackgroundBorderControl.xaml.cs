/*
 * Hosts the editor panel for the card background's border and keeps the border settings of a
 * shared CardBackground in step with its widgets. The constructor stores the main window and the
 * background, then fills every caption from the window's current language table. UpdateControls
 * copies model values into the widgets. The event handlers go the other way: each one writes a
 * single setting back to the model and refreshes its value label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour BackgroundBorderControl.xaml
    /// </summary>
    public partial class BackgroundBorderControl : UserControl
    {
        #region Constructor

        public BackgroundBorderControl (MainWindow main, CardBackground cardBg)
        {
            InitializeComponent ();

            // Both references must be set before LoadLanguage runs, because it reads the language
            // table through MainWindow.
            MainWindow = main;
            CardBackground = cardBg;

            LoadLanguage ();
        }

        #endregion

        #region Public

        public void LoadLanguage ()
        {
            // The top label reuses the expander's caption text with a trailing colon appended.
            lbl_top.Content = MainWindow.CurrentLanguage[389] + " :";

            ep_border.Header = MainWindow.CurrentLanguage[389];
            cb_enableborder.Content = MainWindow.CurrentLanguage[77];
            gb_border.Header = MainWindow.CurrentLanguage[78];
            lbl_bordercolor.Content = MainWindow.CurrentLanguage[79];
            bt_bordercolor.Content = MainWindow.CurrentLanguage[23];
            lbl_borderthickness.Content = MainWindow.CurrentLanguage[80];
            lbl_borderopacity.Content = MainWindow.CurrentLanguage[81];
            cb_dashes.Content = MainWindow.CurrentLanguage[82];
            lbl_dashlength.Content = MainWindow.CurrentLanguage[83];
            lbl_dashspacing.Content = MainWindow.CurrentLanguage[84];
        }

        public void UpdateControls ()
        {
            // UpdateControls reads from MainWindow.CardBackground rather than the CardBackground
            // property. Setting IsChecked in code raises the checkbox's Checked and Unchecked
            // events but not Click, so only the enabling of the group box and sliders follows; the
            // model is not rewritten.
            cb_enableborder.IsChecked = MainWindow.CardBackground.ShowBorder;

            gb_border.IsEnabled = MainWindow.CardBackground.ShowBorder;
            rec_bordercolor.Fill = new SolidColorBrush (MainWindow.CardBackground.BorderColor);
            // Assigning a slider value that differs from the current one raises its ValueChanged
            // handler below, which writes the same value back to the model and refreshes its
            // label.
            tb_borderthickness.Value = MainWindow.CardBackground.BorderThickness;
            tb_borderopacity.Value = MainWindow.CardBackground.BorderOpacity;
            cb_dashes.IsChecked = MainWindow.CardBackground.EnableDashes;
            tb_dashlength.Value = MainWindow.CardBackground.DashLength;
            tb_dashspacing.Value = MainWindow.CardBackground.DashSpacing;
        }

        #endregion

        #region Properties

        public MainWindow MainWindow { get; set; }

        public CardBackground CardBackground { get; set; }

        #endregion

        #region UI Events

        private void cb_enableborder_Click (object sender, RoutedEventArgs e)
        {
            // ValueChanged and Click events can fire while InitializeComponent applies the initial
            // XAML values, before CardBackground is assigned. This guard skips them in that case.
            if (CardBackground != null)
            {
                gb_border.IsEnabled = (bool)cb_enableborder.IsChecked;
                CardBackground.ShowBorder = (bool)cb_enableborder.IsChecked;
            }
        }

        private void bt_bordercolor_Click (object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog ();
            if (dlg.ShowDialog () == System.Windows.Forms.DialogResult.OK)
            {
                // The WinForms dialog returns a System.Drawing colour, so only its red, green and
                // blue channels are copied into an opaque WPF colour. Cancelling the dialog leaves
                // both the swatch and the model unchanged.
                rec_bordercolor.Fill = new SolidColorBrush (System.Windows.Media.Color.FromRgb (dlg.Color.R, dlg.Color.G, dlg.Color.B));
                CardBackground.BorderColor = System.Windows.Media.Color.FromRgb (dlg.Color.R, dlg.Color.G, dlg.Color.B);
            }
        }

        private void tb_borderthickness_ValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (CardBackground != null)
            {
                // The label shows one decimal, so a slider value of 2.345 displays as "2.3", while
                // the model keeps the full value.
                lbl_borderthicknessvalue.Content = tb_borderthickness.Value.ToString ("0.0");
                CardBackground.BorderThickness = tb_borderthickness.Value;
            }
        }

        private void tb_borderopacity_ValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (CardBackground != null)
            {
                // The label shows the value rounded to a whole number, while the model receives
                // the unrounded slider value.
                lbl_borderopacityvalue.Content = Math.Round (tb_borderopacity.Value).ToString ();
                CardBackground.BorderOpacity = tb_borderopacity.Value;
            }
        }

        private void cb_dashes_Click (object sender, RoutedEventArgs e)
        {
            // Only a user click writes EnableDashes. The Checked and Unchecked handlers below only
            // enable or disable the two dash sliders.
            CardBackground.EnableDashes = (bool)cb_dashes.IsChecked;
        }

        private void cb_dashes_Checked (object sender, RoutedEventArgs e)
        {
            tb_dashlength.IsEnabled = true;
            tb_dashspacing.IsEnabled = true;
        }

        private void cb_dashes_Unchecked (object sender, RoutedEventArgs e)
        {
            tb_dashlength.IsEnabled = false;
            tb_dashspacing.IsEnabled = false;
        }

        private void tb_dashlength_ValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (CardBackground != null)
            {
                lbl_dashlengthvalue.Content = Math.Round (tb_dashlength.Value).ToString ();
                CardBackground.DashLength = tb_dashlength.Value;
                // The dash pattern is rebuilt from both stored values, so changing either slider
                // keeps the pair in order. For example, length 4 and spacing 2 give { 4, 2 }.
                CardBackground.DashArray = new double[] { CardBackground.DashLength, CardBackground.DashSpacing };
            }
        }

        private void tb_dashspacing_ValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (CardBackground != null)
            {
                lbl_dashspacingvalue.Content = Math.Round (tb_dashspacing.Value).ToString ();
                CardBackground.DashSpacing = tb_dashspacing.Value;
                // Mirrors the length handler: the array is always { DashLength, DashSpacing },
                // whichever of the two values changed.
                CardBackground.DashArray = new double[] { CardBackground.DashLength, CardBackground.DashSpacing };
            }
        }

        #endregion
    }
}
