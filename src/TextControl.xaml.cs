using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EasyCreateCard4
{
    /// <summary>
    /// Interaction logic for TextControl.xaml
    /// </summary>
    public partial class TextControl : System.Windows.Controls.UserControl
    {
        // Project
        private TextElement element;
        public MainWindow MainWindow { get; set; }


        #region Contructor and loaded event
        // Contructor
        public TextControl(MainWindow main)
        {
            InitializeComponent();

            // Load fonts
            System.Threading.Thread thLoad = new System.Threading.Thread(new System.Threading.ThreadStart(LoadFonts));
            // Fonts are enumerated off the UI thread. Each item is created on the UI thread
            // through the Dispatcher, because cb_fonts belongs to that thread.
            thLoad.Start();

            // Places the tilt expander 30 below the shadow expander. 30 is the collapsed-header
            // step used by every expander handler below.
            ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top + 30, 0, 0);

            // Must be set before LoadLanguage, which reads MainWindow.CurrentLanguage.
            this.MainWindow = main;

            // Load language
            this.LoadLanguage();

            // Calcul now main_grid height
            this.CalculHeight();

        }
        #endregion

        #region Load fonts
        // To load all fonts
        private void LoadFonts() // Will be call by thread
        {
           List<string> fontLst = new List<string>();

           foreach (FontFamily font in Fonts.SystemFontFamilies)
           {
               fontLst.Add(font.ToString());
           
           }

           // Sorted before any item is added, so the combo box is filled in alphabetical order.
           fontLst.Sort();

           for (int i = 0; i < fontLst.Count; i++)
           {
              // Invoke is synchronous, so the worker waits for each item to be added before
              // sending the next one.
              this.Dispatcher.Invoke(new Action<string>(this.CreateItem), fontLst[i]); // Invoke the dispatcher for calling the Action method        
           }
        }
        /// <summary>
        /// Runs on the UI thread. Each item previews its own font at size 22.
        /// </summary>
        private void CreateItem(string font) // Will be call by Dispatcher
        {
            ComboBoxItem item = new ComboBoxItem();
            item.FontFamily = new System.Windows.Media.FontFamily(font);
            item.FontSize = 22;
            item.Content = font;
            this.cb_fonts.Items.Add(item);
        }

        private void AddItm(ComboBoxItem item)
        {
            this.cb_fonts.Items.Add(item);

        }
        #endregion

        #region Load language
        // For loading Language on controls
        public void LoadLanguage()
        {
            // Top label
            this.lbl_top.Content = MainWindow.CurrentLanguage[17]; // Text parameters

            // Global group box
            this.gb_properties.Header = MainWindow.CurrentLanguage[27]; // Properties

            // Properties expander
            this.ep_properties.Header = MainWindow.CurrentLanguage[18]; // Text properties

            // Text Label
            this.lbl_text.Content = MainWindow.CurrentLanguage[19]; // Text :

            // Font Label
            this.lbl_font.Content = MainWindow.CurrentLanguage[20]; // Font :

            // Font size
            this.lbl_fontsize.Content = MainWindow.CurrentLanguage[21]; // Font size ;

            // Font Color
            this.lbl_fontcolor.Content = MainWindow.CurrentLanguage[22]; // Text color :
            this.bt_textcolor.Content = MainWindow.CurrentLanguage[23]; // Colorize

            // Opacity
            this.lbl_opacity.Content = MainWindow.CurrentLanguage[24]; // Opacity :

            // Rotation 
            this.lbl_textrotation.Content = MainWindow.CurrentLanguage[25]; // Rotation :


            // Shadow

            // Expanders
            this.ep_shadow.Header = MainWindow.CurrentLanguage[28]; // Shadows parameters

            // Enable check box
            this.cb_enableshadow.Content = MainWindow.CurrentLanguage[29]; // Enable shadows

            // Group box
            this.gb_shadow.Header = MainWindow.CurrentLanguage[30]; // Set shadows parameters

            // Label and buttons
            this.lbl_shadowcolor.Content = MainWindow.CurrentLanguage[31]; // Color
            this.bt_shadowcolor.Content = MainWindow.CurrentLanguage[23]; // Colorize
            this.lbl_shadowdir.Content = MainWindow.CurrentLanguage[32]; // Direction
            this.lbl_shadowdepth.Content = MainWindow.CurrentLanguage[33]; // Depth
            this.lbl_shadowopacity.Content = MainWindow.CurrentLanguage[34]; // Opacity
            this.lbl_shadowblur.Content = MainWindow.CurrentLanguage[35]; // Blur

            // Tilt

            // Expander
            this.ep_tilt.Header = MainWindow.CurrentLanguage[36]; // Tilt parameters

            // Group box and label
            this.gb_tilt.Header = MainWindow.CurrentLanguage[37]; // Set tilts parameters
            this.lbl_tiltx.Content = MainWindow.CurrentLanguage[38]; // Horizontal :
            this.lbl_tilty.Content = MainWindow.CurrentLanguage[39]; // Vertical :


            // Text decorations
            this.cb_italic.Content = MainWindow.CurrentLanguage[221]; // Italic
            this.lbl_thickness.Content = MainWindow.CurrentLanguage[222]; // Thickness :

            // Underline 
            cb_underline.Content = MainWindow.CurrentLanguage[395]; // Underline
            cb_strike.Content = MainWindow.CurrentLanguage[396]; // Striketrough
            cb_baseline.Content = MainWindow.CurrentLanguage[397]; // Baseline
            cb_overline.Content = MainWindow.CurrentLanguage[398]; // Overline

            // Load thickness
            int indexthickness = element != null ? element.FontWeightIndex : 2; // keep the text's thickness
            // Rebuilt on every language load. The item order must match the switch in
            // cb_thickness_SelectionChanged: 0 UltraLight, 1 Light, 2 Normal, 3 DemiBold, 4
            // UltraBold.
            this.cb_thickness.Items.Clear();
            this.cb_thickness.Items.Add(MainWindow.CurrentLanguage[223]); // Ultralight
            this.cb_thickness.Items.Add(MainWindow.CurrentLanguage[224]); // Light
            this.cb_thickness.Items.Add(MainWindow.CurrentLanguage[225]); // Normal
            this.cb_thickness.Items.Add(MainWindow.CurrentLanguage[226]); // DemiBold
            this.cb_thickness.Items.Add(MainWindow.CurrentLanguage[227]); // UltraBold

            // Setting the index raises SelectionChanged, which reapplies the weight to the element
            // when one is set.
            this.cb_thickness.SelectedIndex = indexthickness; // Normal by default
        }
        #endregion

        #region Set new element
        // To set new element 
        public void SetNewElement(TextElement text)
        {
            // Assigned first so the control updates below pass the element's own values back
            // through their change handlers instead of being ignored.
            element = text;

            // Set text
            this.txt_text.Text = element.Content;
            this.cb_fonts.Text = element.FontFamily.ToString();
            this.tb_fontsize.Value = element.FontSize;
            this.rec_textcolor.Fill = new SolidColorBrush(element.TextColor); // Color text
            this.tb_textopacity.Value = element.TextOpacity;
            this.tb_textrotation.Value = element.Rotation;

            // Shadows parameters
            this.cb_enableshadow.IsChecked = element.EnableShadows; // Enable shadows
            // The group box mirrors the checkbox, so the shadow controls are inert while shadows
            // are off.
            this.gb_shadow.IsEnabled = element.EnableShadows;

            this.rec_shadowcolor.Fill = new SolidColorBrush(element.ShadowColor); // Shadow color
            this.tb_shadowdir.Value = element.ShadowDirection;
            this.tb_shadowdepth.Value = element.ShadowDepth;
            this.tb_shadowopacity.Value = element.ShadowOpacity;
            this.tb_shadowblur.Value = element.ShadowBlur;

            // Tilt parameters
            this.tb_tiltx.Value = element.TiltX;
            this.tb_tilty.Value = element.TiltY;

            // Italic
            this.cb_italic.IsChecked = element.IsItalic;

            // Thickness
            this.cb_thickness.SelectedIndex = element.FontWeightIndex;

            // Underline
            cb_underline.IsChecked = element.IsUnderline;
            cb_strike.IsChecked = element.IsStrikethrough;
            cb_baseline.IsChecked = element.IsBaseline;
            cb_overline.IsChecked = element.IsOverline;
        }
        #endregion

        #region Expanders events
        // Method to calcul height of main grid
        private void CalculHeight()
        {
            // if all objects where initialize
           if (ep_tilt != null)
           {
               // Calcul new height of main grid
               double height = ep_tilt.Margin.Top; // Last control + top

               if (this.ep_tilt.IsExpanded)
               {
                   height += this.ep_tilt.Height + 10; // Expanded + space
               }
               else // If don't expanded
               {
                   height += 40;
               }

               // Set new height
               this.main_grid.Height = height;
               // Top alignment keeps the computed height from being stretched or centred.
               this.main_grid.VerticalAlignment = VerticalAlignment.Top;
           }
        }

        private void txt_text_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (element != null)
            {
                element.Content = txt_text.Text;
            }
        }

        private void cb_fonts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           // `as` yields null when nothing is selected, for example while the list is still being
           // filled.
           ComboBoxItem selItem = cb_fonts.SelectedItem as ComboBoxItem;
           if (element != null && selItem != null)
           {
               // FamilyName is kept as a plain string beside FontFamily, and both must change
               // together.
               element.FamilyName = selItem.Content.ToString();
               element.FontFamily = new System.Windows.Media.FontFamily(selItem.Content.ToString());
           }
        }

        #region Font size
        // Font size slider changed
        private void tb_fontsize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                // The value label updates only once an element exists.
                this.lbl_fontsizevalue.Content = Math.Round(this.tb_fontsize.Value).ToString();
                element.FontSize = this.tb_fontsize.Value;
            }
        }
        #endregion

        // Change the text color
        private void bt_textcolor_Click(object sender, RoutedEventArgs e)
        {
            // The Windows Forms dialog returns a System.Drawing colour. Only R, G and B are taken,
            // so the result is always fully opaque.
            System.Windows.Forms.ColorDialog myDial = new System.Windows.Forms.ColorDialog();

            if (myDial.ShowDialog() == System.Windows.Forms.DialogResult.OK) // If user set a color
            {
                // Set color on button
                this.rec_textcolor.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(myDial.Color.R, myDial.Color.G, myDial.Color.B));

                // Set color on element
                element.TextColor = System.Windows.Media.Color.FromRgb(myDial.Color.R, myDial.Color.G, myDial.Color.B);
                // SavedTextColor receives the same colour as TextColor.
                element.SavedTextColor = System.Windows.Media.Color.FromRgb(myDial.Color.R, myDial.Color.G, myDial.Color.B);
            }
        }

        #region Text opacity
        // Change the opacity 
        private void tb_textopacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                // The slider value is in percent. TextElement divides it by 100 for WPF Opacity.
                this.lbl_opacityvalue.Content = Math.Round(this.tb_textopacity.Value).ToString() + " %";
                element.TextOpacity = this.tb_textopacity.Value;
            }
        }
        #endregion

        #region Text rotation
        // Change the rotation
        private void tb_textrotation_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                this.lbl_textrotationvalue.Content = Math.Round(this.tb_textrotation.Value).ToString() + " °";
                element.Rotation = this.tb_textrotation.Value;
            }
        }
        #endregion

        // Enable / Disable shadows
        private void cb_enableshadow_Click(object sender, RoutedEventArgs e)
        {
           if (element != null)
           {
               // IsChecked.Value requires a two-state checkbox; a null state would throw.
               element.EnableShadows = this.cb_enableshadow.IsChecked.Value;
               this.gb_shadow.IsEnabled = this.cb_enableshadow.IsChecked.Value;
           }
        }

        #region Expanders change
        // If user collapsed the first expander
        private void ep_properties_Collapsed(object sender, RoutedEventArgs e)
        {
            // Recover new margin
            ep_shadow.Margin = new Thickness(ep_shadow.Margin.Left, ep_properties.Margin.Top + 30, 0, 0);

            // If expander tilt was initialize
            if (ep_tilt != null)
            {
                // If shadows expander was expanded
                if (ep_shadow.IsExpanded)
                {
                    // Tilt goes below the expanded shadow body plus a 10 gap.
                    ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top + ep_shadow.Height + 10, 0, 0);
                }
                else
                {
                    ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top + 30, 0, 0);
                }
            }

            // Calcul the new main grid height
            this.CalculHeight();
        }

        // If user expand the first expander
        private void ep_properties_Expanded(object sender, RoutedEventArgs e)
        {
            // If expander shadows was initialize
            if (ep_shadow != null)
            {
                // Expanded: shadow goes below the properties body plus a 10 gap. For example, top
                // 10 and Height 300 give 320.
                ep_shadow.Margin = new Thickness(ep_shadow.Margin.Left, ep_properties.Margin.Top + ep_properties.Height + 10, 0, 0);
            }

            // If expander tilt was initialize
            if (ep_tilt != null)
            {
                // If shadows expander was expanded
                if (ep_shadow.IsExpanded)
                {
                    ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top + ep_shadow.Height + 10, 0, 0);
                }
                else
                {
                    ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top + 30, 0, 0);
                }
            }

            // Calcul the new main grid height
            this.CalculHeight();
        }

        // If user expand the second expander
        private void ep_shadow_Expanded(object sender, RoutedEventArgs e)
        {
            // If expander tilt was initialize
            if (ep_tilt != null)
            {
                // Checks IsExpanded instead of assuming it, so the Expanded and Collapsed bodies
                // are identical. Example: shadow top 80 and Height 200 give tilt 290 when
                // expanded, or 110 when collapsed.
                if (ep_shadow.IsExpanded)
                {
                    ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top + ep_shadow.Height + 10, 0, 0);
                }
                else
                {
                    ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top + 30, 0, 0);
                }
            }

            // Calcul the new main grid height
            this.CalculHeight();
        }

        // If user collapsed the second expander
        private void ep_shadow_Collapsed(object sender, RoutedEventArgs e)
        {
            // If expander tilt was initialize
            if (ep_tilt != null)
            {
                // If shadows expander was expanded
                if (ep_shadow.IsExpanded)
                {
                    ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top + ep_shadow.Height + 10, 0, 0);
                }
                else
                {
                    ep_tilt.Margin = new Thickness(ep_shadow.Margin.Left, ep_shadow.Margin.Top+ 30, 0, 0);
                }
            }

            // Calcul the new main grid height
            this.CalculHeight();
        }

        // If user expand the third expander
        private void ep_tilt_Expanded(object sender, RoutedEventArgs e)
        {
            // Calcul the new main grid height
            this.CalculHeight();
        }

        // If user collapsed the third expander
        private void ep_tilt_Collapsed(object sender, RoutedEventArgs e)
        {
            // Calcul the new main grid height
            this.CalculHeight();
        }
        #endregion

        #region Shadows parameters
        // Change shadows color
        private void bt_shadowcolor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog myDial = new System.Windows.Forms.ColorDialog();

            if (myDial.ShowDialog() == System.Windows.Forms.DialogResult.OK) // If user set a color
            {
                // Set color on button
                this.rec_shadowcolor.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(myDial.Color.R, myDial.Color.G, myDial.Color.B));

                // Set color on element
                element.ShadowColor = System.Windows.Media.Color.FromRgb(myDial.Color.R, myDial.Color.G, myDial.Color.B);
            }
        }

        #region Shadows direction
        // Change the direction
        private void tb_shadowdir_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                this.lbl_shadowdirvalue.Content = Math.Round(this.tb_shadowdir.Value).ToString() + " °";
                // Stored as shown in the UI. TextElement adds 90 before handing it to the shadow
                // effect.
                element.ShadowDirection = this.tb_shadowdir.Value;
            }
        }
        #endregion

        #region Shadows depth
        // Change the depth
        private void tb_shadowdepth_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                this.lbl_shadowdepthvalue.Content = Math.Round(this.tb_shadowdepth.Value).ToString();
                element.ShadowDepth = this.tb_shadowdepth.Value;
            }
        }
        #endregion

        #region Shadows opacity
        // Change the opacity 
        private void tb_shadowopacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                this.lbl_shadowopacityvalue.Content = Math.Round(this.tb_shadowopacity.Value).ToString() + " %";
                element.ShadowOpacity = this.tb_shadowopacity.Value;
            }
        }
        #endregion

        #region Shadows blur
        // Change the blur
        private void tb_shadowblur_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                this.lbl_shadowblurvalue.Content = Math.Round(this.tb_shadowblur.Value).ToString();
                element.ShadowBlur = this.tb_shadowblur.Value;
            }
        }
        #endregion
        #endregion

        #region Tilts parameters
        #region Tilts X
        // Change the horizontal tilt
        private void tb_tiltx_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                this.lbl_tiltxvalue.Content = Math.Round(this.tb_tiltx.Value).ToString() + " °";
                element.TiltX = this.tb_tiltx.Value;
            }
        }
        #endregion

        #region Tilts Y
        // Change the vertical tilt
        private void tb_tilty_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (element != null) // If element is created
            {
                this.lbl_tiltyvalue.Content = Math.Round(this.tb_tilty.Value).ToString() + " °";
                element.TiltY = this.tb_tilty.Value;
            }
        }
        #endregion
        #endregion


        // Enable / Disable disaplay italic
        private void cb_italic_Click(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsItalic = this.cb_italic.IsChecked.Value;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        // Event for changing thickness
        private void cb_thickness_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (element != null)
            {
                // An index of -1 matches no case, so the weight stays as it was, but -1 is still
                // stored below.
                switch (this.cb_thickness.SelectedIndex)
                {
                    case 0: // Ultralight
                        element.FontWeight = FontWeights.UltraLight;
                        break;

                    case 1: // Light
                        element.FontWeight = FontWeights.Light;
                        break;

                    case 2: // Normal
                        element.FontWeight = FontWeights.Normal;
                        break;

                    case 3: // Demi bold
                        element.FontWeight = FontWeights.DemiBold;
                        break;

                    case 4: // Ultra bold
                        element.FontWeight = FontWeights.UltraBold;
                        break;
                }

                // Kept on the element so SetNewElement and LoadLanguage can restore the selection.
                element.FontWeightIndex = this.cb_thickness.SelectedIndex;
            }
        }

        // Underline 
        private void cb_underline_Checked(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsUnderline = true;
            }
        }

        private void cb_strike_Checked(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsStrikethrough = true;
            }
        }

        private void cb_baseline_Checked(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsBaseline = true;
            }
        }

        private void cb_overline_Checked(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsOverline = true;
            }
        }

        // Unchecked
        private void cb_underline_Unchecked(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsUnderline = false;
            }
        }

        private void cb_strike_Unchecked(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsStrikethrough = false;
            }
        }

        private void cb_baseline_Unchecked(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsBaseline = false;
            }
        }

        private void cb_overline_Unchecked(object sender, RoutedEventArgs e)
        {
            if (element != null)
            {
                element.IsOverline = false;
            }
        }
        #endregion
    }
}
