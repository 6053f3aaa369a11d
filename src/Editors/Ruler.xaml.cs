/*
 * Draws a ruler strip as a bitmap background and moves a marker with a centimetre label to the
 * selected element's position on the card. DrawRuler renders tick marks aligned with the card
 * origin, as found from the main window's layout, and runs on load and on every size change.
 * SetCurrentElementPosition places the marker and label, which stay hidden from load until it
 * finds a selected element. Both read the card, its zoom and DPI and the scroll viewer through
 * MainWindow. IsHorizontal picks the axis, and SetNewOrientation switches to vertical and reshapes
 * the control for it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour Ruler.xaml
    /// </summary>
    public partial class Ruler : UserControl
    {
        /// <summary>
        /// Source of the card, zoom, DPI, scroll viewer and ribbon; it is set by the constructor
        /// and read by every drawing and positioning method.
        /// </summary>
        public MainWindow MainWindow { get; set; }
        public bool IsHorizontal { get; set; }

        /// <summary>
        /// Starts as a horizontal ruler; a vertical one needs SetNewOrientation(false) afterwards.
        /// </summary>
        public Ruler(MainWindow main)
        {
            InitializeComponent();
            MainWindow = main;

            IsHorizontal = true;
        }

        /// <summary>
        /// Draws the ticks once layout has given the control a size, and hides the marker and label
        /// until an element position is set.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            DrawRuler();
            HideRulerElements();
        }

        /// <summary>
        /// Renders the ticks into a 96-DPI bitmap the size of the control and uses it as the
        /// background. Each loop starts at the card origin and steps by a length scaled by zoom and
        /// converted by Utils.GetDpiLength. Levels stack, with longer ticks drawn first. Above zoom
        /// 0.5 the third level steps by 1, otherwise by 2.5. Above zoom 2 a step of 0.5 is added,
        /// and above zoom 4 a step of 0.25 with length 5. At zoom 3, steps 10, 5, 1 and 0.5 are
        /// drawn.
        /// </summary>
        public void DrawRuler()
        {
            RenderTargetBitmap rtBitmap = new RenderTargetBitmap((int)RenderSize.Width, (int)RenderSize.Height,
                96, 96, PixelFormats.Pbgra32);

            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawContext = drawingVisual.RenderOpen();
            if (IsHorizontal)
            {
                // Tick origin is the card area's top-left in main-window coordinates, shifted by
                // 1, back by 8 and back by the scroll viewer's left margin; ticks falling before 0
                // lie outside the bitmap.
                double depX = 1 + MainWindow.Card.CardArea.TransformToAncestor(MainWindow).Transform(new Point(0, 0)).X - 8 - MainWindow.sv_card.Margin.Left;
                for (double x = depX; x < rtBitmap.Width; x = x + Utils.GetDpiLength(10.0 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                {
                    // Casting to int puts each 1-pixel tick on a whole pixel; length 20 marks the
                    // widest spacing.
                    drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect((int)x, 0, 1, 20));
                }
                for (double x = depX; x < rtBitmap.Width; x = x + Utils.GetDpiLength(5.0 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                {
                    drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect((int)x, 0, 1, 15));
                }
                if (MainWindow.Card.Zoom > 0.5)
                {
                    for (double x = depX; x < rtBitmap.Width; x = x + Utils.GetDpiLength(1 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                    {
                        drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect((int)x, 0, 1, 10));
                    }
                }
                else
                {
                    for (double x = depX; x < rtBitmap.Width; x = x + Utils.GetDpiLength(2.5 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                    {
                        drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect((int)x, 0, 1, 10));
                    }
                }
                if (MainWindow.Card.Zoom > 2)
                {
                    for (double x = depX; x < rtBitmap.Width; x = x + Utils.GetDpiLength(0.5 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                    {
                        drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect((int)x, 0, 1, 10));
                    }
                }
                if (MainWindow.Card.Zoom > 4)
                {
                    for (double x = depX; x < rtBitmap.Width; x = x + Utils.GetDpiLength(0.25 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                    {
                        drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect((int)x, 0, 1, 5));
                    }
                }
            }
            else
            {
                // Same origin as the horizontal case but on the Y axis, also subtracting the
                // ribbon's rendered height.
                double depY = 1 + MainWindow.Card.CardArea.TransformToAncestor(MainWindow).Transform(new Point(0, 0)).Y - MainWindow.Ribbon.RenderSize.Height - 8 - MainWindow.sv_card.Margin.Top;
                for (double y = depY; y < rtBitmap.Height; y = y + Utils.GetDpiLength(10.0 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                {
                    drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect(0, (int)y, 20, 1));
                }
                for (double y = depY; y < rtBitmap.Height; y = y + Utils.GetDpiLength(5.0 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                {
                    drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect(0, (int)y, 15, 1));
                }
                if (MainWindow.Card.Zoom > 0.5)
                {
                    for (double y = depY; y < rtBitmap.Height; y = y + Utils.GetDpiLength(1 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                    {
                        drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect(0, (int)y, 10, 1));
                    }
                }
                else
                {
                    for (double y = depY; y < rtBitmap.Height; y = y + Utils.GetDpiLength(2.5 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                    {
                        drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect(0, (int)y, 10, 1));
                    }
                }
                if (MainWindow.Card.Zoom > 2)
                {
                    for (double y = depY; y < rtBitmap.Height; y = y + Utils.GetDpiLength(0.5 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                    {
                        drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect(0, (int)y, 10, 1));
                    }
                }
                if (MainWindow.Card.Zoom > 4)
                {
                    for (double y = depY; y < rtBitmap.Height; y = y + Utils.GetDpiLength(0.25 * MainWindow.Card.Zoom, MainWindow.Card.DPI))
                    {
                        drawContext.DrawRectangle(new SolidColorBrush(Colors.Black), new Pen(), new Rect(0, (int)y, 5, 1));
                    }
                }
            }
            
            // Closing the context commits the drawing so the visual has content to render.
            drawContext.Close();
            rtBitmap.Render(drawingVisual);

            // The brush takes a clone of the rendered bitmap, and each redraw replaces the brush.
            Background = new ImageBrush(rtBitmap.Clone());
        }

        /// <summary>
        /// Moves the marker and label to the selected element's X or Y and shows them; with no
        /// selected element nothing changes, so they keep their previous state.
        /// </summary>
        public void SetCurrentElementPosition()
        {
            if (MainWindow.Card.CurrentElement != null)
            {
                if (IsHorizontal)
                {
                    // Shows the element's own coordinate in centimetres, converted by
                    // Utils.GetCmLength with the card DPI.
                    lbl_value.Content = Utils.GetCmLength(MainWindow.Card.CurrentElement.Location.X, MainWindow.Card.DPI) + " cm";

                    double depX = 0;
                    // When the zoomed card is more than 20 wider than the viewport it starts at a
                    // fixed 10; otherwise it is centred. Example: viewport 800, card width 500 and
                    // zoom 1 give (800 - 500) / 2 - 8 = 142.
                    if (MainWindow.Card.CardArea.Width * MainWindow.Card.Zoom > MainWindow.sv_card.RenderSize.Width + 20)
                    {
                        depX = 10;
                    }
                    else
                    {
                        depX = (MainWindow.sv_card.RenderSize.Width - MainWindow.Card.CardArea.Width * MainWindow.Card.Zoom) / 2 - 8;
                    }
                    // A grouped element's location is relative to its group. The group's location
                    // is added to the marker offset, scaled by zoom, and to the displayed value,
                    // unscaled, replacing the label set above.
                    if (MainWindow.Card.CurrentElement.GroupParent != null)
                    {
                        depX = depX + MainWindow.Card.CurrentElement.GroupParent.Location.X * MainWindow.Card.Zoom;
                        lbl_value.Content = Utils.GetCmLength(MainWindow.Card.CurrentElement.Location.X + MainWindow.Card.CurrentElement.GroupParent.Location.X, MainWindow.Card.DPI) + " cm";
                    }

                    // Subtracting the scroll offset keeps the marker over the element while the
                    // card is scrolled.
                    double depHor = MainWindow.sv_card.HorizontalOffset;
                    rec_value.Margin = new Thickness(MainWindow.Card.CurrentElement.Location.X * MainWindow.Card.Zoom - depHor + depX, 0, 0, 0);
                    lbl_value.Margin = new Thickness(rec_value.Margin.Left + 5, lbl_value.Margin.Top, 0, 0);
                }
                else
                {
                    lbl_value.Content = Utils.GetCmLength(MainWindow.Card.CurrentElement.Location.Y, MainWindow.Card.DPI) + " cm";

                    double depY = 0;
                    if (MainWindow.Card.CardArea.Height * MainWindow.Card.Zoom > MainWindow.sv_card.RenderSize.Height + 20)
                    {
                        depY = 10;
                    }
                    else
                    {
                        depY = (MainWindow.sv_card.RenderSize.Height - MainWindow.Card.CardArea.Height * MainWindow.Card.Zoom) / 2 - 8;
                    }
                    if (MainWindow.Card.CurrentElement.GroupParent != null)
                    {
                        depY = depY + MainWindow.Card.CurrentElement.GroupParent.Location.Y * MainWindow.Card.Zoom;
                        lbl_value.Content = Utils.GetCmLength(MainWindow.Card.CurrentElement.Location.Y + MainWindow.Card.CurrentElement.GroupParent.Location.Y, MainWindow.Card.DPI) + " cm";
                    }

                    // Vertical counterpart uses the vertical scroll offset and puts the label 5
                    // below the marker.
                    double depVer = MainWindow.sv_card.VerticalOffset;
                    rec_value.Margin = new Thickness(0, MainWindow.Card.CurrentElement.Location.Y * MainWindow.Card.Zoom - depVer + depY, 0, 0);
                    lbl_value.Margin = new Thickness(lbl_value.Margin.Left, rec_value.Margin.Top + 5, 0, 0);
                }
                                
                rec_value.Visibility = Visibility.Visible;
                lbl_value.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Only false changes the look: it makes a 24 by 3 green marker, a 26-wide grid with
        /// automatic height and a label rotated 90 degrees. Passing true only sets the flag.
        /// </summary>
        public void SetNewOrientation(bool horizontal)
        {
            this.IsHorizontal = horizontal;
            if(!horizontal)
            {
                rec_value.Width = 24;
                rec_value.Height = 3;
                rec_value.Fill = new SolidColorBrush(Colors.Green);
                lbl_value.Margin = new Thickness(2, 0, 0, 0);
                main_grid.Width = 26;
                main_grid.Height = double.NaN;
                lbl_value.LayoutTransform = new RotateTransform(90, 13, 13);
            }
        }

        public void HideRulerElements()
        {
            rec_value.Visibility = Visibility.Hidden;
            lbl_value.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The bitmap is sized to the control, so any resize needs a fresh render.
        /// </summary>
        private void UserControlRuler_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DrawRuler();
        }
    }
}
