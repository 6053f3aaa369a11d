/*
 * Edits a two-stop linear gradient either for a ShapeElement or, through the constructor without a
 * shape, for the card background, chosen by isForShape. Window_Loaded builds a default light-blue
 * to blue brush or clones the stored LinearGradientTemp, and SetNewValues copies that brush's
 * colours and opacities into the swatches and sliders. Mouse drags move the start and end points,
 * and colour buttons and opacity sliders rewrite stops 0 and 1 directly, so grid_main, which shows
 * Gradient as its background, updates live. Nothing reaches the target until confirm copies the
 * brush and its parts back; cancel discards the work.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EasyCreateCard4
{
    /// <summary>
    /// Interaction logic for LinearGradientEditor.xaml
    /// </summary>
    public partial class LinearGradientEditor : Window
    {
        public MainWindow MainWindow { get; set; }
        /// <summary>
        /// RGB of each stop, kept apart from opacity so a new colour pick can keep the current
        /// alpha.
        /// </summary>
        Color startColor, endColor;
        /// <summary>
        /// Alpha bytes, 0 to 255, shown on the sliders as percent.
        /// </summary>
        byte startOpacity = 255, endOpacity = 255;
        public LinearGradientBrush Gradient { get; set; }
        public ShapeElement element;
        /// <summary>
        /// True for the shape constructor; the background constructor clears it, and in that mode
        /// element stays null.
        /// </summary>
        bool isForShape = true;

        public LinearGradientEditor(MainWindow main, ShapeElement shape)
        {
            InitializeComponent();

            MainWindow = main;
            element = shape;

            LoadLanguage();
        }

        public LinearGradientEditor(MainWindow main)
        {
            InitializeComponent();

            MainWindow = main;
            isForShape = false;
            LoadLanguage();
        }

        /// <summary>
        /// Cloning the stored brush means edits made here do not alter the saved gradient before
        /// confirm.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (isForShape)
            {
                if (element.LinearGradientTemp == null)
                {
                    Gradient = new LinearGradientBrush();
                    // StartPoint keeps its default of (0,0), so the default brush runs diagonally
                    // from the top-left to the bottom-right corner.
                    Gradient.EndPoint = new Point(1, 1);
                    startColor = Colors.LightBlue;
                    endColor = Colors.Blue;
                    Gradient.GradientStops.Add(new GradientStop(startColor, 0));
                    Gradient.GradientStops.Add(new GradientStop(endColor, 1));
                }
                else
                {
                    Gradient = element.LinearGradientTemp.Clone();
                    SetNewValues();
                }
            }
            else
            {
                if (MainWindow.bgControl.CardBackground.LinearGradientTemp == null)
                {
                    Gradient = new LinearGradientBrush();
                    Gradient.EndPoint = new Point(1, 1);
                    startColor = Colors.LightBlue;
                    endColor = Colors.Blue;
                    Gradient.GradientStops.Add(new GradientStop(startColor, 0));
                    Gradient.GradientStops.Add(new GradientStop(endColor, 1));
                }
                else
                {
                    Gradient = MainWindow.bgControl.CardBackground.LinearGradientTemp.Clone();
                    SetNewValues();
                }
            }

            grid_main.Background = Gradient;

        }

        /// <summary>
        /// Reads stops 0 and 1 of the stored brush, so that brush must hold at least two stops.
        /// Alpha maps to percent by dividing by 2.55, e.g. 255 gives 100 and 51 gives 20.
        /// </summary>
        public void SetNewValues()
        {
            if (isForShape)
            {
                startColor = Color.FromRgb(element.LinearGradientTemp.GradientStops[0].Color.R, element.LinearGradientTemp.GradientStops[0].Color.G, element.LinearGradientTemp.GradientStops[0].Color.B);
                endColor = Color.FromRgb(element.LinearGradientTemp.GradientStops[1].Color.R, element.LinearGradientTemp.GradientStops[1].Color.G, element.LinearGradientTemp.GradientStops[1].Color.B);

                rec_centercolor.Fill = new SolidColorBrush(startColor);
                rec_final.Fill = new SolidColorBrush(endColor);

                startOpacity = element.LinearGradientTemp.GradientStops[0].Color.A;
                endOpacity = element.LinearGradientTemp.GradientStops[1].Color.A;
                // Setting a slider raises its ValueChanged handler, which writes the stop colour
                // back into Gradient from these fields.
                tb_centeropacity.Value = startOpacity / 2.55f;
                slid_coloropacity.Value = endOpacity / 2.55f;
            }
            else
            {
                startColor = Color.FromRgb(MainWindow.bgControl.CardBackground.LinearGradientTemp.GradientStops[0].Color.R, MainWindow.bgControl.CardBackground.LinearGradientTemp.GradientStops[0].Color.G, MainWindow.bgControl.CardBackground.LinearGradientTemp.GradientStops[0].Color.B);
                endColor = Color.FromRgb(MainWindow.bgControl.CardBackground.LinearGradientTemp.GradientStops[1].Color.R, MainWindow.bgControl.CardBackground.LinearGradientTemp.GradientStops[1].Color.G, MainWindow.bgControl.CardBackground.LinearGradientTemp.GradientStops[1].Color.B);

                rec_centercolor.Fill = new SolidColorBrush(startColor);
                rec_final.Fill = new SolidColorBrush(endColor);

                startOpacity = MainWindow.bgControl.CardBackground.LinearGradientTemp.GradientStops[0].Color.A;
                endOpacity = MainWindow.bgControl.CardBackground.LinearGradientTemp.GradientStops[1].Color.A;
                tb_centeropacity.Value = startOpacity / 2.55f;
                slid_coloropacity.Value = endOpacity / 2.55f;
            }
        }

        public void LoadLanguage()
        {
            this.Title = MainWindow.CurrentLanguage[113];

            bt_cancel.Content = MainWindow.CurrentLanguage[60];
            bt_confirm.Content = MainWindow.CurrentLanguage[61];

            lbl_top.Content = MainWindow.CurrentLanguage[165];
            gb_color_1.Header = MainWindow.CurrentLanguage[166];
            lbl_centercolor.Content = MainWindow.CurrentLanguage[107];
            lbl_centeropacity.Content = MainWindow.CurrentLanguage[108];
            bt_centercolor.Content = MainWindow.CurrentLanguage[23];

            gb_color_2.Header = MainWindow.CurrentLanguage[167];
            lbl_color_2.Content = MainWindow.CurrentLanguage[107];
            lbl_coloropacity_2.Content = MainWindow.CurrentLanguage[108];
            bt_color_2.Content = MainWindow.CurrentLanguage[23];
        }

        /// <summary>
        /// The cursor position is divided by the grid's Width and Height, giving coordinates in the
        /// brush's 0 to 1 space while inside the grid: on a 300 by 200 grid, (150, 50) becomes
        /// (0.5, 0.25). Left drag moves the start point and right drag the end point; left wins if
        /// both are held.
        /// </summary>
        private void grid_main_MouseMove(object sender, MouseEventArgs e)
        {

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                
                Gradient.StartPoint = new Point((e.GetPosition(grid_main).X) / grid_main.Width, (e.GetPosition(grid_main).Y) / grid_main.Height);
            }
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                Gradient.EndPoint = new Point((e.GetPosition(grid_main).X) / grid_main.Width, (e.GetPosition(grid_main).Y) / grid_main.Height);
            }
        }

        /// <summary>
        /// The Windows Forms dialog yields RGB only, so the stop colour is rebuilt with the current
        /// startOpacity; the swatch is filled fully opaque to show the plain colour.
        /// </summary>
        private void bt_centercolor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                startColor = Color.FromArgb(startOpacity, dialog.Color.R, dialog.Color.G, dialog.Color.B);

                Gradient.GradientStops[0].Color = startColor;

                rec_centercolor.Fill = new SolidColorBrush(Color.FromRgb(dialog.Color.R, dialog.Color.G, dialog.Color.B));
            }
        }

        private void tb_centeropacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider events can fire before Window_Loaded assigns Gradient; the check skips them
            // then.
            if (Gradient != null)
            {
                // Percent back to alpha, e.g. 100 gives 255 and 40 gives 102.
                startOpacity = (byte)Math.Round(tb_centeropacity.Value * 2.55f);

                startColor = Color.FromArgb(startOpacity, startColor.R, startColor.G, startColor.B);
                Gradient.GradientStops[0].Color = startColor;

                lbl_centeropacityvalue.Content = Math.Round(tb_centeropacity.Value).ToString() + " %";

            }
        }

        /// <summary>
        /// Same as the first colour button but for stop 1, keeping endOpacity.
        /// </summary>
        private void bt_color_2_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                endColor = Color.FromArgb(endOpacity, dialog.Color.R, dialog.Color.G, dialog.Color.B);

                Gradient.GradientStops[1].Color = endColor;

                rec_final.Fill = new SolidColorBrush(Color.FromRgb(dialog.Color.R, dialog.Color.G, dialog.Color.B));
            }
        }

        /// <summary>
        /// End-stop twin of the first slider handler, with the same null guard and percent-to-alpha
        /// mapping.
        /// </summary>
        private void slid_coloropacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Gradient != null)
            {
                endOpacity = (byte)Math.Round(slid_coloropacity.Value * 2.55f);
                endColor = Color.FromArgb(endOpacity, endColor.R, endColor.G, endColor.B);
                Gradient.GradientStops[1].Color = endColor;

                lbl_coloropacity_2value.Content = Math.Round(slid_coloropacity.Value).ToString() + " %";
            }
        }

        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The same Gradient object is stored as LinearGradientTemp, and its points and stop
        /// colours are also copied into separate fields; the next opening clones it again, so later
        /// edits start from this state.
        /// </summary>
        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            if(isForShape)
            {
                element.ShapeColor = Gradient;
                element.LinearGradientTemp = Gradient;
                element.Linear_StartPoint = Gradient.StartPoint;
                element.Linear_EndPoint = Gradient.EndPoint;
                element.Linear_Color1 = Gradient.GradientStops[0].Color;
                element.Linear_Color2 = Gradient.GradientStops[1].Color;
            }
            else
            {
                MainWindow.bgControl.CardBackground.Linear_StartPoint = Gradient.StartPoint;
                MainWindow.bgControl.CardBackground.Linear_EndPoint = Gradient.EndPoint;
                MainWindow.bgControl.CardBackground.Linear_Color1 = Gradient.GradientStops[0].Color;
                MainWindow.bgControl.CardBackground.Linear_Color2 = Gradient.GradientStops[1].Color;
                MainWindow.bgControl.CardBackground.LinearGradientTemp = Gradient;
                // The background is redrawn from the current preview image, taken as a
                // BitmapSource.
                MainWindow.bgControl.DrawBackground(MainWindow.bgControl.img_preview.Source as BitmapSource);
            }

            this.Close();
        }
    }
}
