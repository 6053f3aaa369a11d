/*
 * Edits one ShapeElement through a WPF panel. SetNewElement copies the element's values into the
 * controls, and each handler writes one control's change back to the element. The fill mode swaps
 * element.ShapeColor between three stored brushes: SolidColorTemp, LinearGradientTemp and
 * RadialGradientTemp. GradientType records which one is active. Three stacked expanders
 * (properties, border, shadow) are positioned by hand through their top margins, and CalculHeight
 * then sizes main_grid to fit the last one. Captions come from MainWindow.CurrentLanguage by
 * index, so MainWindow must be set before LoadLanguage runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour ShapeControl.xaml
    /// </summary>
    public partial class ShapeControl : UserControl
    {
        #region Variables

        /// <summary>
        /// Expanded height of ep_border. ep_border_Collapsed shrinks it to 30, and
        /// ep_border_Expanded restores this value before the shadow expander is placed below it.
        /// </summary>
        const double epBorderHeight = 327;

        #region Propriétés
        /// <summary>
        /// Supplies CurrentLanguage for the captions and is passed on to both gradient editor
        /// dialogs.
        /// </summary>
        public MainWindow MainWindow { get; set; }
        #endregion

        /// <summary>
        /// Shape being edited, null until SetNewElement runs. The slider, radio and checkbox
        /// handlers test it for null because their events can fire while the XAML is still loading.
        /// </summary>
        ShapeElement element;

        #endregion

        #region Constructor
        public ShapeControl(MainWindow main)
        {
            InitializeComponent();
            // Assigned before LoadLanguage, which reads every caption through this property.
            this.MainWindow = main;

            LoadLanguage();
        }
        #endregion

        #region Methods

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        public void SetNewElement(ShapeElement newElement)
        {
            // Stored before the controls are filled so that the ValueChanged handlers pass their
            // null test, refresh their readout labels and write the same value back to the
            // element. A slider raises ValueChanged only when its value actually changes.
            element = newElement;

            // GradientType decides which radio button is checked, which of the two mutually
            // exclusive "enable" checkboxes is ticked, and which gradient edit button is usable.
            switch (element.GradientType)
            {
                case GradientType.None:
                    bt_shapecolor.IsEnabled = true;
                    gb_lineargradient.IsEnabled = false;
                    gb_radialgradient.IsEnabled = false;
                    rb_gradient.IsChecked = false;
                    rb_monochrome.IsChecked = true;
                    gb_lineargradient.IsEnabled = false;
                    gb_radialgradient.IsEnabled = false;
                    break;
                case GradientType.Linear:
                    bt_radialgradient.IsEnabled = false;
                    bt_lineargradient.IsEnabled = true;
                    cb_enablelinear.IsChecked = true;
                    cb_enableradial.IsChecked = false;
                    rb_gradient.IsChecked = true;
                    rb_monochrome.IsChecked = false;
                    gb_lineargradient.IsEnabled = true;
                    gb_radialgradient.IsEnabled = true;
                    break;
                case GradientType.Radial:
                    bt_lineargradient.IsEnabled = false;
                    bt_radialgradient.IsEnabled = true;
                    cb_enableradial.IsChecked = true;
                    cb_enablelinear.IsChecked = false;
                    rb_gradient.IsChecked = true;
                    gb_lineargradient.IsEnabled = true;
                    gb_radialgradient.IsEnabled = true;
                    break;
            }

            // The solid swatch always shows Solid_Color, even when a gradient is the active fill.
            rec_shapecolor.Fill = new System.Windows.Media.SolidColorBrush(element.Solid_Color);

            tb_rotation.Value = element.Rotation;

            tb_shapeopacity.Value = element.ShapeOpacity;

            cb_enableborder.IsChecked = element.ShowBorder;
            // The border group is enabled only when the border is shown, the same rule
            // cb_enableborder_Click applies.
            gb_border.IsEnabled = element.ShowBorder;

            rec_bordercolor.Fill = new System.Windows.Media.SolidColorBrush(element.BorderColor);
            tb_borderthickness.Value = element.BorderThickness;
            tb_borderopacity.Value = element.BorderOpacity;

            // Setting IsChecked in code raises Checked/Unchecked but not Click. So the dash
            // sliders are enabled or disabled by cb_dashes_Checked/Unchecked, while EnableDashes
            // is not written back.
            cb_dashes.IsChecked = element.EnableDashes;
            tb_dashlength.Value = element.DashLength;
            tb_dashspacing.Value = element.DashSpacing;

            cb_enableshadow.IsChecked = element.EnableShadows;
            gb_shadow.IsEnabled = element.EnableShadows;

            rec_shapeshadow.Fill = new System.Windows.Media.SolidColorBrush(element.ShadowColor);
            tb_shadowdir.Value = element.ShadowDirection;
            tb_shadowdepth.Value = element.ShadowDepth;
            tb_shadowopacity.Value = element.ShadowOpacity;
            tb_shadowblur.Value = element.ShadowBlur;
        }

        /// <summary>
        /// Fills every caption from CurrentLanguage by fixed index. Some indices are shared: one
        /// string labels all three color buttons, one labels both gradient edit buttons and one
        /// labels both enable checkboxes. Calling this again relabels the panel.
        /// </summary>
        public void LoadLanguage()
        {
            lbl_top.Content = MainWindow.CurrentLanguage[96];

            gb_properties.Header = MainWindow.CurrentLanguage[27];
            ep_properties.Header = MainWindow.CurrentLanguage[18];

            lbl_shapecolor.Content = MainWindow.CurrentLanguage[97];
            bt_shapecolor.Content = MainWindow.CurrentLanguage[23];

            rb_monochrome.Content = MainWindow.CurrentLanguage[98];
            rb_gradient.Content = MainWindow.CurrentLanguage[99];

            bt_lineargradient.Content = MainWindow.CurrentLanguage[100];
            bt_radialgradient.Content = MainWindow.CurrentLanguage[100];

            gb_lineargradient.Header = MainWindow.CurrentLanguage[101];
            gb_radialgradient.Header = MainWindow.CurrentLanguage[102];

            cb_enablelinear.Content = MainWindow.CurrentLanguage[103];
            cb_enableradial.Content = MainWindow.CurrentLanguage[103];

            ep_border.Header = MainWindow.CurrentLanguage[348];

            cb_enableborder.Content = MainWindow.CurrentLanguage[77];
            gb_border.Header = MainWindow.CurrentLanguage[78];

            lbl_bordercolor.Content = MainWindow.CurrentLanguage[79];
            bt_bordercolor.Content = MainWindow.CurrentLanguage[23];

            lbl_borderthickness.Content = MainWindow.CurrentLanguage[80];
            lbl_borderopacity.Content = MainWindow.CurrentLanguage[81];

            cb_dashes.Content = MainWindow.CurrentLanguage[82];
            lbl_dashlength.Content = MainWindow.CurrentLanguage[83];
            lbl_dashspacing.Content = MainWindow.CurrentLanguage[84];

            ep_shadow.Header = MainWindow.CurrentLanguage[114];
            gb_shadow.Header = MainWindow.CurrentLanguage[115];

            lbl_shapeshadow.Content = MainWindow.CurrentLanguage[31];
            bt_shapeshadow.Content = MainWindow.CurrentLanguage[23];
            cb_enableshadow.Content = MainWindow.CurrentLanguage[116];
            lbl_shadowdir.Content = MainWindow.CurrentLanguage[32];
            lbl_shadowdepth.Content = MainWindow.CurrentLanguage[33];
            lbl_shadowopacity.Content = MainWindow.CurrentLanguage[34];
            lbl_shadowblur.Content = MainWindow.CurrentLanguage[35];
            lbl_opacity.Content = MainWindow.CurrentLanguage[205];
            lbl_rotation.Content = MainWindow.CurrentLanguage[206];
        }

        #endregion

        #region Events

        private void bt_shapecolor_Click(object sender, RoutedEventArgs e)
        {
            // Uses the WinForms color dialog. Only R, G and B are read, and Color.FromRgb makes
            // the result fully opaque.
            System.Windows.Forms.ColorDialog colorPicker = new System.Windows.Forms.ColorDialog();

            if (colorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Updates the swatch and three element values. ShapeColor is the live fill,
                // Solid_Color is what SetNewElement reads back, and SolidColorTemp is the brush
                // rb_monochrome_Click restores.
                rec_shapecolor.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B));

                element.ShapeColor = new System.Windows.Media.SolidColorBrush(Color.FromRgb(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B));
                element.Solid_Color = Color.FromRgb(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B);

                element.SolidColorTemp = new System.Windows.Media.SolidColorBrush(Color.FromRgb(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B));                
            }
        }

        /// <summary>
        /// Switches to a solid fill by restoring the saved SolidColorTemp brush. The gradient
        /// brushes stay stored, so switching back brings them back.
        /// </summary>
        private void rb_monochrome_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                bt_shapecolor.IsEnabled = true;
                element.IsMonochrome = true;
                gb_lineargradient.IsEnabled = false;
                gb_radialgradient.IsEnabled = false;

                element.GradientType = GradientType.None;
                element.ShapeColor = element.SolidColorTemp;
            }
        }

        private void rb_gradient_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                // The solid color button is disabled here and re-enabled only by the monochrome
                // path or SetNewElement.
                bt_shapecolor.IsEnabled = false;
                element.IsMonochrome = false;

                gb_lineargradient.IsEnabled = true;
                gb_radialgradient.IsEnabled = true;

                // The linear checkbox decides the gradient kind. If it is not ticked, radial is
                // chosen, so gradient mode always ends up with one of the two saved gradient
                // brushes.
                if (cb_enablelinear.IsChecked.Value)
                {
                    bt_radialgradient.IsEnabled = false;
                    bt_lineargradient.IsEnabled = true;

                    element.ShapeColor = element.LinearGradientTemp;
                    element.GradientType = GradientType.Linear;
                }
                else
                {
                    bt_lineargradient.IsEnabled = false;
                    bt_radialgradient.IsEnabled = true;

                    element.ShapeColor = element.RadialGradientTemp;
                    element.GradientType = GradientType.Radial;
                }
            }
        }

        /// <summary>
        /// Makes linear the active gradient. It unticks the radial box, so at most one of the two
        /// boxes stays ticked, and it enables only the linear edit button.
        /// </summary>
        private void cb_enablelinear_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.ShapeColor = element.LinearGradientTemp;
                bt_radialgradient.IsEnabled = false;
                bt_lineargradient.IsEnabled = true;

                cb_enableradial.IsChecked = false;

                element.GradientType = GradientType.Linear;
            }
        }

        /// <summary>
        /// Mirror of cb_enablelinear_Click for the radial gradient.
        /// </summary>
        private void cb_enableradial_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.ShapeColor = element.RadialGradientTemp;
                bt_lineargradient.IsEnabled = false;
                bt_radialgradient.IsEnabled = true;

                cb_enablelinear.IsChecked = false;

                element.GradientType = GradientType.Radial;
            }
        }

        private void bt_radialgradient_Click(object sender, RoutedEventArgs e)
        {
            // Opens the radial editor modally on the same element. ShowDialog blocks until it
            // closes, and its result is not inspected here.
            RadialGradientEditor radialGradient = new RadialGradientEditor(MainWindow, element);
            radialGradient.ShowDialog();
        }

        private void bt_lineargradient_Click(object sender, RoutedEventArgs e)
        {
            // Opens the linear editor modally on the same element, in the same way as the radial
            // editor.
            LinearGradientEditor linearGradient = new LinearGradientEditor(MainWindow, element);
            linearGradient.ShowDialog();
        }

        private void tb_shapeopacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // The readout is rounded to a whole number with Math.Round, which rounds halves to
                // even, so 42.6 shows "43 %" and 42.5 shows "42 %". The element still receives the
                // unrounded value.
                lbl_opacityvalue.Content = Math.Round(tb_shapeopacity.Value).ToString() + " %";
                element.ShapeOpacity = tb_shapeopacity.Value;
            }
        }

        private void tb_rotation_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // Rounded the same way as the opacity readout, with a degree sign. The element
                // keeps the exact slider value.
                lbl_rotationvalue.Content = Math.Round(tb_rotation.Value).ToString() + " °";
                element.Rotation = tb_rotation.Value;
            }
        }

        private void bt_shapeshadow_Click(object sender, RoutedEventArgs e)
        {
            // Same dialog flow as the shape color, but only the swatch and ShadowColor change,
            // with no temp copy.
            System.Windows.Forms.ColorDialog colorPicker = new System.Windows.Forms.ColorDialog();

            if (colorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                rec_shapeshadow.Fill = new System.Windows.Media.SolidColorBrush(Color.FromRgb(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B));
                element.ShadowColor = Color.FromRgb(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B);
            }
        }

        private void cb_enableshadow_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                gb_shadow.IsEnabled = cb_enableshadow.IsChecked.Value;

                // EnableShadows is stored before UpdatePointsLocation is called, so that call sees
                // the new setting.
                element.EnableShadows = cb_enableshadow.IsChecked.Value;

                element.UpdatePointsLocation();
            }
        }

        private void tb_shadowdir_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // Rounded readout in degrees, with the exact value stored on the element.
                lbl_shadowdirvalue.Content = Math.Round(tb_shadowdir.Value).ToString() + " °";
                element.ShadowDirection = tb_shadowdir.Value;
            }
        }

        private void tb_shadowdepth_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // Depth and blur readouts show a bare rounded number with no unit.
                lbl_shadowdepthvalue.Content = Math.Round(tb_shadowdepth.Value).ToString();
                element.ShadowDepth = tb_shadowdepth.Value;
            }
        }

        private void tb_shadowopacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // Shadow opacity readout is rounded and shown with a percent sign.
                lbl_shadowopacityvalue.Content = Math.Round(tb_shadowopacity.Value).ToString() + " %";
                element.ShadowOpacity = tb_shadowopacity.Value;
            }
        }

        private void tb_shadowblur_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                lbl_shadowblurvalue.Content = Math.Round(tb_shadowblur.Value).ToString();
                element.ShadowBlur = tb_shadowblur.Value;
            }
        }

        /// <summary>
        /// Sets main_grid's height to the shadow expander's top margin plus its expanded height and
        /// 10, or plus 40 when it is collapsed. For example, a top margin of 400 with height 200
        /// gives 610, and 440 when collapsed. Top alignment keeps the sized grid pinned to the top
        /// instead of centered.
        /// </summary>
        private void CalculHeight()
        {
            if (ep_shadow != null)
            {
                double newheight = ep_shadow.Margin.Top;

                // ep_shadow is the lowest expander, so its bottom edge sets the total height.
                if (this.ep_shadow.IsExpanded)
                    newheight += ep_shadow.Height + 10;
                else
                    newheight += 40;

                main_grid.Height = newheight;
                main_grid.VerticalAlignment = VerticalAlignment.Top;
            }
        }

        private void ep_properties_Collapsed(object sender, RoutedEventArgs e)
        {
            // A collapsed properties expander takes 30 units, so the border expander moves up to
            // just below its header. With a properties top of 10, the border top becomes 40.
            ep_border.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_properties.Margin.Top + 30, 0, 0);

            // The shadow position is computed from the border margin just set, so this must follow
            // the border update. A collapsed border takes 30 units, and an expanded one its Height
            // plus a 10 gap.
            if (ep_border != null)
            {
                if (ep_border.IsExpanded)
                    ep_shadow.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_border.Margin.Top + ep_border.Height + 10, 0, 0);
                else
                    ep_shadow.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_border.Margin.Top + 30, 0, 0);
            }

            CalculHeight();
        }

        private void ep_properties_Expanded(object sender, RoutedEventArgs e)
        {
            // When expanded, the border sits the full properties height plus a 10 gap lower. For
            // example, top 10 with height 250 gives a border top of 270.
            if (ep_border != null)
                ep_border.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_properties.Margin.Top + ep_properties.Height + 10, 0, 0);

            // The shadow expander is then re-placed from the new border margin so the whole stack
            // shifts together.
            if (ep_shadow != null)
            {
                if (ep_border.IsExpanded)
                    ep_shadow.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_border.Margin.Top + ep_border.Height + 10, 0, 0);
                else
                    ep_shadow.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_border.Margin.Top + 30, 0, 0);
            }

            CalculHeight();
        }

        private void ep_border_Expanded(object sender, RoutedEventArgs e)
        {
            if (ep_shadow != null)
            {
                // Restores the full height first, because the shadow margin below is computed from
                // ep_border.Height. For example, a border top of 270 gives a shadow top of 270 +
                // 327 + 10 = 607.
                ep_border.Height = epBorderHeight;

                if (ep_border.IsExpanded)
                    ep_shadow.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_border.Margin.Top + ep_border.Height + 10, 0, 0);
                else
                    ep_shadow.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_border.Margin.Top + 30, 0, 0);
            }
            CalculHeight();
        }

        private void ep_border_Collapsed(object sender, RoutedEventArgs e)
        {
            if (ep_shadow != null)
            {
                // During Collapsed, IsExpanded is already false, so the shadow is placed 30 below
                // the border top. The height is reset to 30 afterwards.
                if (ep_border.IsExpanded)
                    ep_shadow.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_border.Margin.Top + ep_border.Height + 10, 0, 0);
                else
                    ep_shadow.Margin = new System.Windows.Thickness(ep_border.Margin.Left, ep_border.Margin.Top + 30, 0, 0);
            }

            // Keeps the stored height consistent with the collapsed header, and ep_border_Expanded
            // sets it back to epBorderHeight.
            ep_border.Height = 30;

            CalculHeight();
        }

        /// <summary>
        /// Collapsing or expanding the shadow expander moves nothing else and only changes the grid
        /// height.
        /// </summary>
        private void ep_shadow_Collapsed(object sender, RoutedEventArgs e)
        {
            CalculHeight();
        }

        private void ep_shadow_Expanded(object sender, RoutedEventArgs e)
        {
            CalculHeight();
        }

        private void cb_enableborder_Click(object sender, RoutedEventArgs e)
        {
            // Enabling the border also enables its settings group, keeping the group's state tied
            // to ShowBorder.
            if (element != null)
            {
                gb_border.IsEnabled = cb_enableborder.IsChecked.Value;
                element.ShowBorder = cb_enableborder.IsChecked.Value;
            }
        }

        private void bt_bordercolor_Click(object sender, RoutedEventArgs e)
        {
            // Same dialog flow as the shadow color, applied to the border swatch and BorderColor.
            System.Windows.Forms.ColorDialog colorPicker = new System.Windows.Forms.ColorDialog();

            if (colorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                rec_bordercolor.Fill = new System.Windows.Media.SolidColorBrush(Color.FromRgb(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B));
                element.BorderColor = Color.FromRgb(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B);
            }
        }

        private void tb_borderthickness_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // Thickness is shown with one decimal, so 3.14 displays "3.1", while the slider
                // value is stored unrounded.
                lbl_borderthicknessvalue.Content = tb_borderthickness.Value.ToString("0.0");
                element.BorderThickness = tb_borderthickness.Value;
            }
        }

        private void tb_borderopacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // Border opacity is shown as a rounded number without a percent sign.
                lbl_borderopacityvalue.Content = Math.Round(tb_borderopacity.Value).ToString();
                element.BorderOpacity = tb_borderopacity.Value;
            }
        }

        /// <summary>
        /// Runs only on a user click, so it is the only place that writes EnableDashes. Slider
        /// enabling is left to the Checked/Unchecked handlers.
        /// </summary>
        private void cb_dashes_Click(object sender, RoutedEventArgs e)
        {
            element.EnableDashes = cb_dashes.IsChecked.Value;
        }

        /// <summary>
        /// Checked/Unchecked also fire when SetNewElement sets IsChecked in code, so the dash
        /// sliders follow the loaded element.
        /// </summary>
        private void cb_dashes_Checked(object sender, RoutedEventArgs e)
        {
            tb_dashlength.IsEnabled = true;
            tb_dashspacing.IsEnabled = true;
        }

        private void cb_dashes_Unchecked(object sender, RoutedEventArgs e)
        {
            tb_dashlength.IsEnabled = false;
            tb_dashspacing.IsEnabled = false;
        }

        private void tb_dashlength_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // The changed length is stored first, then DashArray is rebuilt from both stored
                // values. For example, length 6 with spacing 3 gives {6, 3}.
                lbl_dashlengthvalue.Content = Math.Round(tb_dashlength.Value).ToString();
                element.DashLength = tb_dashlength.Value;
                element.DashArray = new double[] { element.DashLength, element.DashSpacing };
            }
        }

        private void tb_dashspacing_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null)
            {
                // Mirror of the length handler: the spacing is stored before DashArray is rebuilt,
                // so the pair always holds the latest value of both sliders.
                lbl_dashspacingvalue.Content = Math.Round(tb_dashspacing.Value).ToString();
                element.DashSpacing = tb_dashspacing.Value;
                element.DashArray = new double[] { element.DashLength, element.DashSpacing };
            }
        }

        #endregion
    }
}
