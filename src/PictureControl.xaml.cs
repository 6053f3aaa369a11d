/*
 * A WPF control that edits one PictureElement. SetNewElement copies the element's effect,
 * rotation, opacity, border, dash and size settings into the controls, and each checkbox, slider
 * and button handler then writes its change straight back to that element. Three expanders
 * (effects, properties, border) are stacked by hand through their top margins: each expand or
 * collapse handler moves the expanders below it, and CalculHeight then resizes main_grid to fit.
 * All label text comes from MainWindow.CurrentLanguage by index, so MainWindow has to be set
 * before LoadLanguage runs, which the constructor does. Most value handlers do nothing while
 * element is still null.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Forms;

namespace EasyCreateCard4
{
    public partial class PictureControl : System.Windows.Controls.UserControl
    {
        #region Variables
        /// <summary>
        /// Supplies the language table and is passed on to the effect dialog.
        /// </summary>
        public MainWindow MainWindow { get; set; }
        /// <summary>
        /// The picture being edited, set by SetNewElement; handlers write their changes directly
        /// into it.
        /// </summary>
        public PictureElement element;
        #endregion

        #region Construction
        public PictureControl(MainWindow main)
        {
            InitializeComponent();
            MainWindow = main;
            LoadLanguage();

            // Places ep_border 30 below ep_props, the same offset the expander handlers use when
            // ep_props is collapsed.
            ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + 30, 0, 0);
        }
        #endregion

        #region Load
        private void PictureControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizes main_grid once the initial expander states are known.
            CalculHeight();
        }

        public void LoadLanguage()
        {
            // Each text is a fixed index into CurrentLanguage; index 57 is also the default effect
            // name that bt_cleareffect restores.
            lbl_top.Content = MainWindow.CurrentLanguage[52];
            ep_effects.Header = MainWindow.CurrentLanguage[53];
            cb_enableeffects.Content = MainWindow.CurrentLanguage[54];
            gb_effect.Header = MainWindow.CurrentLanguage[55];
            lbl_currenteffect.Content = MainWindow.CurrentLanguage[56];
            lbl_effectname.Content = MainWindow.CurrentLanguage[57];
            bt_cleareffect.Content = MainWindow.CurrentLanguage[58];
            bt_openeffect.Content = MainWindow.CurrentLanguage[59];
            ep_props.Header = MainWindow.CurrentLanguage[18];
            gb_generalprops.Header = MainWindow.CurrentLanguage[27];
            lbl_rotation.Content = MainWindow.CurrentLanguage[63];
            lbl_opacity.Content = MainWindow.CurrentLanguage[75];
            ep_border.Header = MainWindow.CurrentLanguage[76];
            cb_enableborder.Content = MainWindow.CurrentLanguage[77];
            gb_border.Header = MainWindow.CurrentLanguage[78];
            lbl_bordercolor.Content = MainWindow.CurrentLanguage[79];
            bt_bordercolor.Content = MainWindow.CurrentLanguage[23];
            lbl_borderthickness.Content = MainWindow.CurrentLanguage[80];
            lbl_borderopacity.Content = MainWindow.CurrentLanguage[81];
            cb_dashes.Content = MainWindow.CurrentLanguage[82];
            lbl_dashlength.Content = MainWindow.CurrentLanguage[83];
            lbl_dashspacing.Content = MainWindow.CurrentLanguage[84];

            cb_conservesize.Content = MainWindow.CurrentLanguage[347];
        }

        public void SetNewElement(PictureElement picture)
        {
            // element is assigned before the sliders are set, so ValueChanged handlers fired by
            // those assignments pass their null check and refresh the value labels.
            element = picture;
            lbl_effectname.Content = element.EffectName;
            img_currenteffect.Source = element.SmallEffectIcon;
            cb_enableeffects.IsChecked = element.EnableEffect;
            // The effect group is only editable while effects are enabled, matching
            // cb_enableeffects_Click.
            gb_effect.IsEnabled = element.EnableEffect;

            tb_rotation.Value = element.Rotation;
            tb_opacity.Value = element.Opacity;

            cb_enableborder.IsChecked = element.ShowBorder;
            gb_border.IsEnabled = element.ShowBorder;
            // The element stores a Color; the swatch needs a brush.
            rec_bordercolor.Fill = new SolidColorBrush(element.BorderColor);
            tb_borderthickness.Value = element.BorderThickness;
            tb_borderopacity.Value = element.BorderOpacity;

            cb_conservesize.IsChecked = element.ConserveDimensions;

            cb_dashes.IsChecked = element.EnableDashes;
            tb_dashlength.Value = element.DashLength;
            tb_dashspacing.Value = element.DashSpacing;
        }

        /// <summary>
        /// Height is ep_border's top margin plus its Height and 10 when expanded, or 40 when
        /// collapsed. For example, a top of 130 and a Height of 150 give 290 expanded and 170
        /// collapsed. The null check covers calls made while InitializeComponent is still creating
        /// controls.
        /// </summary>
        private void CalculHeight()
        {
            if (ep_border != null)
            {
                double newHeight = ep_border.Margin.Top;
                if (ep_border.IsExpanded)
                { newHeight += ep_border.Height + 10; }
                else
                { newHeight += 40; }
                main_grid.Height = newHeight;
                // Top alignment keeps the fixed-height grid pinned under the expanders instead of
                // centred.
                main_grid.VerticalAlignment = VerticalAlignment.Top;
            }
        }
        #endregion

        #region Expander
        /// <summary>
        /// With effects collapsed, ep_props sits 30 below ep_effects. ep_border is then restacked
        /// from ep_props' new margin, so this order matters.
        /// </summary>
        private void ep_effects_Collapsed(object sender, RoutedEventArgs e)
        {
            ep_props.Margin = new Thickness(ep_props.Margin.Left, ep_effects.Margin.Top + 30, 0, 0);

            if (ep_border != null)
            {
                // Same stacking rule as the other handlers: when ep_props is expanded, ep_border
                // goes ep_props.Height + 10 below its top, otherwise 30 below. For example, a top
                // of 40 and a Height of 200 give 250 expanded and 70 collapsed.
                if (ep_props.IsExpanded)
                { ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + ep_props.Height + 10, 0, 0); }
                else
                { ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + 30, 0, 0); }
            }
            CalculHeight();
        }

        private void ep_effects_Expanded(object sender, RoutedEventArgs e)
        {
            // These null checks cover Expanded firing while XAML is still loading, before the
            // later expanders exist.
            if (ep_props != null)
            { ep_props.Margin = new Thickness(ep_props.Margin.Left, ep_effects.Margin.Top + ep_effects.Height + 10, 0, 0); }

            if (ep_border != null)
            {
                if (ep_props.IsExpanded)
                { ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + ep_props.Height + 10, 0, 0); }
                else
                { ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + 30, 0, 0); }
            }
            CalculHeight();
        }

        private void ep_props_Expanded(object sender, RoutedEventArgs e)
        {
            if (ep_border != null)
            {
                // This body is shared with ep_props_Collapsed; it reads IsExpanded rather than
                // assuming which event ran.
                if (ep_props.IsExpanded)
                { ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + ep_props.Height + 10, 0, 0); }
                else
                { ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + 30, 0, 0); }
            }
            CalculHeight();
        }

        private void ep_props_Collapsed(object sender, RoutedEventArgs e)
        {
            if (ep_border != null)
            {
                if (ep_props.IsExpanded)
                { ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + ep_props.Height + 10, 0, 0); }
                else
                { ep_border.Margin = new Thickness(ep_props.Margin.Left, ep_props.Margin.Top + 30, 0, 0); }
            }
            CalculHeight();
        }

        /// <summary>
        /// The border expander is last, so only the grid height needs updating.
        /// </summary>
        private void ep_border_Collapsed(object sender, RoutedEventArgs e)
        {
            CalculHeight();
        }

        private void ep_border_Expanded(object sender, RoutedEventArgs e)
        {
            CalculHeight();
        }
        #endregion

        #region Effet
        private void cb_enableeffects_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                // IsChecked is bool?, and the cast relies on the box never being in the
                // indeterminate state.
                gb_effect.IsEnabled = (bool)cb_enableeffects.IsChecked;
                element.EnableEffect = (bool)cb_enableeffects.IsChecked;
            }
        }

        private void bt_openeffect_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal dialog on the current element. It also gets this control, and
            // ShowDialog blocks until the dialog is closed.
            VisualEffectManager ve = new VisualEffectManager(element);
            ve.MainWindow = MainWindow;
            ve.Control = this;
            ve.ShowDialog();
        }

        private void bt_cleareffect_Click(object sender, RoutedEventArgs e)
        {
            // Resets the effect, the name label and the none.png icon, then copies the label text
            // and icon back into the element, so a later SetNewElement shows the same cleared
            // state.
            element.BitmapEffect = null;
            lbl_effectname.Content = MainWindow.CurrentLanguage[57];
            img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/none.png"));
            element.EffectName = (string)lbl_effectname.Content;
            element.EnableEffect = false;
            cb_enableeffects.IsChecked = element.EnableEffect;
            gb_effect.IsEnabled = element.EnableEffect;
            element.SmallEffectIcon = img_currenteffect.Source;
        }
        #endregion

        #region General
        private void tb_rotation_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // The label shows whole degrees, while the element keeps the unrounded slider
                // value.
                lbl_rotationvalue.Content = Math.Round(tb_rotation.Value).ToString() + " °";
                element.Rotation = tb_rotation.Value;
            }
        }

        private void tb_opacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // The raw slider value is stored, so the slider's range sets the scale the element
                // receives.
                lbl_opacityvalue.Content = Math.Round(tb_opacity.Value).ToString() + " %";
                element.Opacity = tb_opacity.Value;
            }
        }
        #endregion

        #region Border
        private void cb_enableborder_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                gb_border.IsEnabled = (bool)cb_enableborder.IsChecked;
                element.ShowBorder = (bool)cb_enableborder.IsChecked;
            }
        }

        private void bt_bordercolor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog MyDialog = new ColorDialog();
            if (MyDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // ColorDialog returns a Windows Forms colour. Only R, G and B are copied, so the
                // colour is always opaque, and border transparency is left to BorderOpacity.
                // Cancelling changes nothing.
                rec_bordercolor.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(MyDialog.Color.R, MyDialog.Color.G, MyDialog.Color.B));
                element.BorderColor = System.Windows.Media.Color.FromRgb(MyDialog.Color.R, MyDialog.Color.G, MyDialog.Color.B);
            }
        }

        private void tb_borderthickness_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // Shown with one decimal, for example 3 as "3.0".
                lbl_borderthicknessvalue.Content = tb_borderthickness.Value.ToString("0.0");
                element.BorderThickness = tb_borderthickness.Value;
            }
        }

        private void tb_borderopacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                lbl_borderopacityvalue.Content = Math.Round(tb_borderopacity.Value).ToString();
                element.BorderOpacity = tb_borderopacity.Value;
            }
        }

        private void cb_dashes_Click(object sender, RoutedEventArgs e)
        {
            // Only the flag changes; the dash length and spacing are kept.
            element.EnableDashes = (bool)cb_dashes.IsChecked;
        }

        private void tb_dashlength_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                lbl_dashlengthvalue.Content = Math.Round(tb_dashlength.Value).ToString();
                element.DashLength = tb_dashlength.Value;
                // DashArray is rebuilt from both values on every change, so it stays in step
                // whichever slider moved. For example, length 4 and spacing 2 give {4, 2}.
                element.DashArray = new double[] { element.DashLength, element.DashSpacing };
            }
        }

        private void tb_dashspacing_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                lbl_dashspacingvalue.Content = Math.Round(tb_dashspacing.Value).ToString();
                element.DashSpacing = tb_dashspacing.Value;
                // Mirrors the dash-length handler so both values stay paired in DashArray.
                element.DashArray = new double[] { element.DashLength, element.DashSpacing };
            }
        }
        #endregion

        #region Option
        private void cb_conservesize_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                // Only the flag is stored on the element; nothing is resized here.
                element.ConserveDimensions = (bool)cb_conservesize.IsChecked;
            }
        }
        #endregion
    }
}
