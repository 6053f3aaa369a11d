/*
 * Runs a WPF dialog that edits a three-stop radial gradient for either a shape element or the card
 * background, chosen by which constructor is used. Each constructor sets default colours and full
 * opacity. Window_Loaded then either builds a default brush or clones the stored one, and in the
 * second case calls SetNewValues to load the stored colours, opacities and middle offset into the
 * controls. Sliders, colour dialogs and mouse drags on the preview rectangle all change that one
 * working brush in place. Confirm writes it back to the shape or background, and Cancel just
 * closes, leaving the stored brush untouched.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;


namespace EasyCreateCard4
{
    /// <summary>
    /// Logica di interazione per RadialGradientEditor.xaml
    /// </summary>
    public partial class RadialGradientEditor : Window
    {
        #region Defining Main Window


        /// <summary>
        /// Create MainWindow
        /// </summary>
        public MainWindow MainWindow { get; set; }


        #endregion


        /// <summary>
        /// The element that will be passed by the shape
        /// </summary>
        private ShapeElement element;

        /// <summary>
        /// The Gradient
        /// </summary>
        private RadialGradientBrush gradient;

        /// <summary>
        /// Gets if this tool is used with Shapes or not
        /// </summary>
        private bool isForShape = true;

        /// <summary>
        /// The Opacity of Color 1
        /// </summary>
        private byte centerOpacity;

        /// <summary>
        /// The Opacity of color 2
        /// </summary>
        private byte secondOpacity;

        /// <summary>
        /// The Opacity of color 3
        /// </summary>
        private byte thirdOpacity;

        /// <summary>
        /// Color 1
        /// </summary>
        private Color centerColor;

        /// <summary>
        /// Color 2
        /// </summary>
        private Color secondColor;

        /// <summary>
        /// Color 3
        /// </summary>
        private Color thirdColor;

        /// <summary>
        /// 
        /// The class constructor
        /// </summary>
        public RadialGradientEditor(MainWindow main, ShapeElement shape)
        {
            // InitializeComponent must run first because LoadLanguage writes to the named controls
            // it creates. MainWindow must also be assigned before LoadLanguage, which reads
            // MainWindow.CurrentLanguage.
            InitializeComponent();
            
            //Setting a reference to the selected MainWindow
            MainWindow = main;

            //Loading Laguage
            LoadLanguage();

            // isForShape keeps its default of true here, so this constructor selects the shape
            // path that reads and writes element.
            element = shape;

            // 255 is fully opaque, which matches a slider value of 100 percent (255 / 2.55 = 100).
            centerOpacity = 255;
            secondOpacity = 255;
            thirdOpacity = 255;

            // These defaults are used only when no gradient has been stored yet; SetNewValues
            // replaces them otherwise.
            centerColor = Color.FromRgb(128, 255, 255);
            secondColor = Color.FromRgb(0, 128, 255);
            thirdColor = Colors.Blue;
        }

        /// <summary>
        /// The class constructor for Background
        /// </summary>
        public RadialGradientEditor(MainWindow main)
        {
            InitializeComponent();

            //Setting a reference to the selected MainWindow
            MainWindow = main;

            //Loading Laguage
            LoadLanguage();

            // This routes every branch to MainWindow.bgControl.CardBackground. element stays null
            // in this mode, so the shape branches must not run.
            isForShape = false;

            centerOpacity = 255;
            secondOpacity = 255;
            thirdOpacity = 255;

            centerColor = Color.FromRgb(128, 255, 255);
            secondColor = Color.FromRgb(0, 128, 255);
            thirdColor = Colors.Blue;
        }

        /// <summary>
        /// 
        /// Window_Loaded Event
        /// 
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // gradient is null until this handler runs, which is why the slider handlers test it
            // before touching the stops.
            if (isForShape)
            {
                // A null stored brush means nothing has been confirmed yet, so a default is built
                // with stops at offsets 0, 0.5 and 1 and the centre in the middle of the area.
                if (element.RadialGradientTemp == null)
                {
                    gradient = new RadialGradientBrush();
                    gradient.Center = new System.Windows.Point(0.5, 0.5);
                    gradient.GradientStops.Add(new GradientStop(centerColor, 0));
                    gradient.GradientStops.Add(new GradientStop(secondColor, 0.5));
                    gradient.GradientStops.Add(new GradientStop(thirdColor, 1));
                }
                else
                {
                    // Editing a clone means Cancel discards changes without touching the stored
                    // brush. gradient is assigned before SetNewValues, so the slider events that
                    // call triggers already see a non-null gradient.
                    gradient = element.RadialGradientTemp.Clone();
                    SetNewValues();
                }
            }
            else
            {
                // Same choice as the shape branch, but the stored brush comes from the card
                // background.
                if (MainWindow.bgControl.CardBackground.RadialGradientTemp == null)
                {
                    gradient = new RadialGradientBrush();
                    gradient.Center = new System.Windows.Point(0.5, 0.5);
                    gradient.GradientStops.Add(new GradientStop(centerColor, 0));
                    gradient.GradientStops.Add(new GradientStop(secondColor, 0.5));
                    gradient.GradientStops.Add(new GradientStop(thirdColor, 1));
                }
                else
                {
                    // The clone keeps background edits off the stored brush until Confirm;
                    // SetNewValues then reads the stored original, which still holds the same
                    // values at this point.
                    gradient = MainWindow.bgControl.CardBackground.RadialGradientTemp.Clone();
                    SetNewValues();
                }
            }

            //Set the drawing
            rec_main.Fill = gradient;
        }

        /// <summary>
        /// 
        /// Load Languages
        /// 
        /// </summary>
        public void LoadLanguage()
        {
            // Each text comes from a fixed index into CurrentLanguage. Indices 107, 108 and 23 are
            // shared by all three colour groups.
            Title = MainWindow.CurrentLanguage[104];

            lbl_top.Content = MainWindow.CurrentLanguage[105];

            gb_color_1.Header = MainWindow.CurrentLanguage[106];
            lbl_centercolor.Content = MainWindow.CurrentLanguage[107];
            lbl_centeropacity.Content = MainWindow.CurrentLanguage[108];
            bt_centercolor.Content = MainWindow.CurrentLanguage[23];

            gb_color_2.Header = MainWindow.CurrentLanguage[109];
            lbl_secondcolor.Content = MainWindow.CurrentLanguage[107];
            bt_secondcolor.Content = MainWindow.CurrentLanguage[23];
            lbl_secondopacity.Content = MainWindow.CurrentLanguage[108];
            lbl_gradient2size.Content = MainWindow.CurrentLanguage[110];

            gb_color_3.Header = MainWindow.CurrentLanguage[111];
            lbl_color3color.Content = MainWindow.CurrentLanguage[107];
            bt_color3color.Content = MainWindow.CurrentLanguage[23];
            lbl_color3opacity.Content = MainWindow.CurrentLanguage[108];

            bt_cancel.Content = MainWindow.CurrentLanguage[60];
            bt_confirm.Content = MainWindow.CurrentLanguage[61];

        }

        /// <summary>
        /// 
        /// Sets the Values for the new selected shape or to the background
        /// 
        /// </summary>
        public void SetNewValues()
        {
            if (isForShape)
            {
                // The code reads stops 0, 1 and 2 directly, so the stored brush must have at least
                // three stops. Only RGB goes into the colour field here; alpha is read separately
                // into the opacity fields below.
                centerColor = Color.FromRgb(element.RadialGradientTemp.GradientStops[0].Color.R,
                                    element.RadialGradientTemp.GradientStops[0].Color.G,
                                    element.RadialGradientTemp.GradientStops[0].Color.B);

                secondColor = Color.FromRgb(element.RadialGradientTemp.GradientStops[1].Color.R,
                                    element.RadialGradientTemp.GradientStops[1].Color.G,
                                    element.RadialGradientTemp.GradientStops[1].Color.B);

                thirdColor = Color.FromRgb(element.RadialGradientTemp.GradientStops[2].Color.R,
                                    element.RadialGradientTemp.GradientStops[2].Color.G,
                                    element.RadialGradientTemp.GradientStops[2].Color.B);

                // The swatches show each colour without its alpha.
                rec_centercolor.Fill = new SolidColorBrush(centerColor);
                rec_secondcolor.Fill = new SolidColorBrush(secondColor);
                rec_color3color.Fill = new SolidColorBrush(thirdColor);

                // Alpha is kept apart from RGB so a new colour from the dialog can be recombined
                // with the current opacity.
                centerOpacity = element.RadialGradientTemp.GradientStops[0].Color.A;
                secondOpacity = element.RadialGradientTemp.GradientStops[1].Color.A;
                thirdOpacity = element.RadialGradientTemp.GradientStops[2].Color.A;

                // Byte alpha is turned into a percent, for example 128 / 2.55 ≈ 50.2. When the
                // slider value changes, its ValueChanged handler turns it back (50.2 * 2.55 → 128)
                // and writes the alpha into the colour field and the stop.
                tb_centeropacity.Value = centerOpacity / 2.55f;
                tb_secondopacity.Value = secondOpacity / 2.55f;
                tb_color3opacity.Value = thirdOpacity / 2.55f;

                // Offset 0–1 is scaled to the slider's percent scale, for example 0.5 → 50.
                tb_gradient2size.Value = element.RadialGradientTemp.GradientStops[1].Offset * 100;
            }
            else
            {
                // Same loading as the shape branch, read from the card background's stored brush.
                centerColor = Color.FromRgb(MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[0].Color.R,
                                    MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[0].Color.G,
                                    MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[0].Color.B);

                secondColor = Color.FromRgb(MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[1].Color.R,
                                    MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[1].Color.G,
                                    MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[1].Color.B);

                thirdColor = Color.FromRgb(MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[2].Color.R,
                                    MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[2].Color.G,
                                    MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[2].Color.B);

                rec_centercolor.Fill = new SolidColorBrush(centerColor);
                rec_secondcolor.Fill = new SolidColorBrush(secondColor);
                rec_color3color.Fill = new SolidColorBrush(thirdColor);

                centerOpacity = MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[0].Color.A;
                secondOpacity = MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[1].Color.A;
                thirdOpacity = MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[2].Color.A;

                // Same byte-to-percent conversion as the shape branch.
                tb_centeropacity.Value = centerOpacity / 2.55f;
                tb_secondopacity.Value = secondOpacity / 2.55f;
                tb_color3opacity.Value = thirdOpacity / 2.55f;

                tb_gradient2size.Value = MainWindow.bgControl.CardBackground.RadialGradientTemp.GradientStops[1].Offset * 100;
            }
        }

        /// <summary>
        /// 
        /// Rectangle MouseMove Event
        /// 
        /// </summary>
        private void rec_main_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Left drag moves GradientOrigin, the focal point. The mouse position is divided by
            // the rectangle's Width and Height to get the brush's relative coordinates, for
            // example (75, 50) on a 150 × 100 rectangle gives (0.5, 0.5).
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Point mousePos = e.GetPosition(rec_main);

                gradient.GradientOrigin = new System.Windows.Point(mousePos.X / rec_main.Width, mousePos.Y / rec_main.Height);
            }
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                // Right drag moves Center instead, using the same relative scaling. Left takes
                // priority if both buttons are held.
                System.Windows.Point mousePos = e.GetPosition(rec_main);

                gradient.Center = new System.Windows.Point(mousePos.X / rec_main.Width, mousePos.Y / rec_main.Height);
            }
        }

        /// <summary>
        /// 
        /// Button Center Color Event
        /// 
        /// </summary>
        private void bt_centercolor_Click(object sender, RoutedEventArgs e)
        {
            // This is the Windows Forms colour dialog. Its colour is copied component by component
            // into a WPF Color, combined with the current centre opacity.
            ColorDialog dialog = new ColorDialog();

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                centerColor = Color.FromArgb(centerOpacity,
                                    dialog.Color.R,
                                    dialog.Color.G,
                                    dialog.Color.B);

                // rec_main.Fill refers to this same brush, so changing the stop in place updates
                // the preview at once.
                gradient.GradientStops[0].Color = centerColor;

                // The swatch is built without alpha, so it always shows the colour fully opaque.
                rec_centercolor.Fill = new SolidColorBrush(Color.FromRgb(dialog.Color.R,
                                                                        dialog.Color.G,
                                                                        dialog.Color.B));
            }
        }
            
        /// <summary>
        /// 
        /// Center Color Opacity Slider Event
        /// 
        /// </summary>
        private void tb_centeropacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (gradient != null)
            {
                // Percent is converted to a byte, for example 40 * 2.55 = 102. The RGB of the
                // current centre colour is kept and only its alpha changes.
                centerOpacity = (byte)Math.Round(tb_centeropacity.Value * 2.55f);
                centerColor = Color.FromArgb(centerOpacity, centerColor.R, centerColor.G, centerColor.B);

                gradient.GradientStops[0].Color = centerColor;
                // The label shows the slider value rounded to a whole percent.
                lbl_centeropacityvalue.Content = Math.Round(tb_centeropacity.Value).ToString() + " %";
            }

        }

        /// <summary>
        /// 
        /// Button Second Color Event
        /// 
        /// </summary>
        private void bt_secondcolor_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as the centre colour, applied to stop 1 and combined with secondOpacity.
            ColorDialog dialog = new ColorDialog();

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                secondColor = Color.FromArgb(secondOpacity,
                                    dialog.Color.R,
                                    dialog.Color.G,
                                    dialog.Color.B);

                gradient.GradientStops[1].Color = secondColor;

                rec_secondcolor.Fill = new SolidColorBrush(Color.FromRgb(dialog.Color.R,
                                                                        dialog.Color.G,
                                                                        dialog.Color.B));
            }
        }

        /// <summary>
        /// 
        /// Second Color Opacity Slider Event
        /// 
        /// </summary>
        private void tb_secondopacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (gradient != null)
            {
                // Same percent-to-byte conversion as the centre slider, applied to stop 1.
                secondOpacity = (byte)Math.Round(tb_secondopacity.Value * 2.55f);
                secondColor = Color.FromArgb(secondOpacity, secondColor.R, secondColor.G, secondColor.B);

                gradient.GradientStops[1].Color = secondColor;
                lbl_secondopacityvalue.Content = Math.Round(tb_secondopacity.Value).ToString() + " %";
            }
        }

        /// <summary>
        /// 
        /// Second Color Size Slider Event
        /// 
        /// </summary>
        private void tb_gradient2size_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (gradient != null)
            {
                // The slider's percent becomes the middle stop's offset, for example 30 → 0.3,
                // which moves that colour band toward the centre. Stops 0 and 2 keep their
                // offsets.
                lbl_gradient2sizevalue.Content = (tb_gradient2size.Value / 100).ToString();
                gradient.GradientStops[1].Offset = tb_gradient2size.Value / 100;
            }
        }

        /// <summary>
        /// 
        /// Third Color Opacity Slider Event
        /// 
        /// </summary>
        private void tb_color3opacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (gradient != null)
            {
                // Same percent-to-byte conversion, applied to stop 2.
                thirdOpacity = (byte)Math.Round(tb_color3opacity.Value * 2.55f);
                thirdColor = Color.FromArgb(thirdOpacity, thirdColor.R, thirdColor.G, thirdColor.B);

                gradient.GradientStops[2].Color = thirdColor;
                lbl_color3opacityvalue.Content = Math.Round(tb_color3opacity.Value).ToString() + " %";
            }

        }

        /// <summary>
        /// 
        /// Button Third Color Event
        /// 
        /// </summary>
        private void bt_color3color_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as the other colour buttons, applied to stop 2 and combined with
            // thirdOpacity.
            ColorDialog dialog = new ColorDialog();

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                thirdColor = Color.FromArgb(thirdOpacity,
                                    dialog.Color.R,
                                    dialog.Color.G,
                                    dialog.Color.B);

                gradient.GradientStops[2].Color = thirdColor;

                rec_color3color.Fill = new SolidColorBrush(Color.FromRgb(dialog.Color.R,
                                                                        dialog.Color.G,
                                                                        dialog.Color.B));
            }
        }

        /// <summary>
        /// 
        /// Button Cancel Event
        /// 
        /// </summary>
        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without writing back leaves the stored brush as it was, since only the
            // working brush was edited.
            Close();
        }

        /// <summary>
        /// 
        /// Button OK Event
        /// 
        /// </summary>
        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            // The working brush itself becomes both the shape's fill and its stored brush, so the
            // next editor session clones it. Its parts are also copied into the separate Radial_
            // fields.
            if (isForShape)
            {
                //Set the Gradient
                element.ShapeColor = gradient;
                //Set Temp Brushes
                element.RadialGradientTemp = gradient;

                //Set the Radial Gradient
                element.Radial_GradientOrigin = gradient.GradientOrigin;
                // Only the middle stop's offset is stored separately; stops 0 and 2 are not saved
                // as separate offsets.
                element.Radial_Center = gradient.Center;
                element.Radial_Offset = gradient.GradientStops[1].Offset;
                element.Radial_Color1 = gradient.GradientStops[0].Color;
                element.Radial_Color2 = gradient.GradientStops[1].Color;
                element.Radial_Color3 = gradient.GradientStops[2].Color;
            }
            else
            {
                //Set Temp Brushes
                MainWindow.bgControl.CardBackground.RadialGradientTemp = gradient;

                //Set the Radial Gradient
                MainWindow.bgControl.CardBackground.Radial_GradientOrigin = gradient.GradientOrigin;
                // The background stores the same parts as a shape but does not get a ShapeColor
                // assignment; it is redrawn below instead.
                MainWindow.bgControl.CardBackground.Radial_Center = gradient.Center;
                MainWindow.bgControl.CardBackground.Radial_Offset = gradient.GradientStops[1].Offset;
                MainWindow.bgControl.CardBackground.Radial_Color1 = gradient.GradientStops[0].Color;
                MainWindow.bgControl.CardBackground.Radial_Color2 = gradient.GradientStops[1].Color;
                MainWindow.bgControl.CardBackground.Radial_Color3 = gradient.GradientStops[2].Color;

                //Redraw it
                MainWindow.bgControl.DrawBackground(MainWindow.bgControl.img_preview.Source as System.Windows.Media.Imaging.BitmapSource);
            }


            // Closes in both modes once the values are written.
            Close();
        }

        /// <summary>
        /// 
        /// ScrollViwer Event
        /// 
        /// </summary>
        private void sv_left_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Ties the left grid's Height to the scroll viewer's Height property each time the
            // scroll viewer's size changes.
            left_grid.Height = sv_left.Height;
        }
    }
}
