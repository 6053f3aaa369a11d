/*
 * Lets the user build a path-geometry string, either by typing it or through buttons that append
 * one command at a time, and previews it live, then writes it into the current card element. Each
 * command button asks for its numbers through a chain of InputParam dialogs and appends the
 * finished segment to txt_syntax only if every dialog was confirmed. Any change to txt_syntax
 * raises its TextChanged handler, which parses the text, shows it in preview and colours the box
 * green or red. On import, the current path-based ShapeElement gets the new geometry in place; in
 * every other case CreateShape builds a new element from the text.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour ComplexShapeEditor.xaml
    /// </summary>
    public partial class ComplexShapeEditor : Window
    {
        public MainWindow MainWindow { get; set; }

        public ComplexShapeEditor(MainWindow main)
        {
            InitializeComponent();
            MainWindow = main;
            LoadLanguage();
        }

        /// <summary>
        /// When the selected element is a path shape, its stored PathData prefills the editor;
        /// assigning Text raises TextChanged, so the preview and validity colour are set at once.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (MainWindow.Card.CurrentElement is ShapeElement)
            {
                ShapeElement shape = (ShapeElement)MainWindow.Card.CurrentElement;
                if (shape.Shape is Path)
                {
                    txt_syntax.Text = shape.PathData;
                }
            }
        }

        /// <summary>
        /// Every caption comes from MainWindow.CurrentLanguage by a fixed index, so the window
        /// follows the language loaded in the main window.
        /// </summary>
        void LoadLanguage()
        {
            Title = MainWindow.CurrentLanguage[228];
            gb_syntax.Header = MainWindow.CurrentLanguage[239];
            gb_preview.Header = MainWindow.CurrentLanguage[238];
            bt_enablestretch.Content = MainWindow.CurrentLanguage[240];
            
            bt_cancel.Content = MainWindow.CurrentLanguage[60];
            bt_import.Content = MainWindow.CurrentLanguage[119];
        }

        /// <summary>
        /// Builds a move-to segment from two answers, e.g. 10 then 20 gives "M 10,20 "; the
        /// trailing space keeps the next appended command separate.
        /// </summary>
        private void bt_move_Click(object sender, RoutedEventArgs e)
        {
            
            string path = "M ";
            InputParam[] inputs = new InputParam[2];
            inputs[0] = new InputParam(MainWindow, MainWindow.CurrentLanguage[231]);
            inputs[1] = new InputParam(MainWindow, MainWindow.CurrentLanguage[232]);

            // ShowDialog returns a nullable bool, and Value is true only on confirm; cancelling
            // either dialog drops the whole segment, so half a command is never appended.
            if (inputs[0].ShowDialog().Value)
            {
                path += inputs[0].GetParameter() + ",";
                if (inputs[1].ShowDialog().Value)
                {
                    path += inputs[1].GetParameter() + " ";
                    txt_syntax.AppendText(path);
                }
            }
        }

        /// <summary>
        /// Same flow as the move button but emits a line-to, e.g. 30 and 40 give "L 30,40 ".
        /// </summary>
        private void bt_line_Click(object sender, RoutedEventArgs e)
        {
            string path = "L ";
            InputParam[] inputs = new InputParam[2];
            inputs[0] = new InputParam(MainWindow, MainWindow.CurrentLanguage[234]);
            inputs[1] = new InputParam(MainWindow, MainWindow.CurrentLanguage[235]);

            if (inputs[0].ShowDialog().Value)
            {
                path += inputs[0].GetParameter() + ",";
                if (inputs[1].ShowDialog().Value)
                {
                    path += inputs[1].GetParameter() + " ";
                    txt_syntax.AppendText(path);
                }
            }
        }

        /// <summary>
        /// A horizontal line takes a single coordinate; the value follows "H" with no space, e.g.
        /// "H50 ", which the path syntax accepts.
        /// </summary>
        private void bt_hline_Click(object sender, RoutedEventArgs e)
        {
            string path = "H";
            InputParam[] inputs = new InputParam[1];
            inputs[0] = new InputParam(MainWindow, MainWindow.CurrentLanguage[236]);

            if (inputs[0].ShowDialog().Value)
            {
                path += inputs[0].GetParameter() + " ";

                txt_syntax.AppendText(path);
            }
        }

        /// <summary>
        /// Vertical counterpart of the horizontal line, producing e.g. "V25 ".
        /// </summary>
        private void bt_vline_Click(object sender, RoutedEventArgs e)
        {
            string path = "V";
            InputParam[] inputs = new InputParam[1];
            inputs[0] = new InputParam(MainWindow, MainWindow.CurrentLanguage[237]);

            if (inputs[0].ShowDialog().Value)
            {
                path += inputs[0].GetParameter() + " ";

                txt_syntax.AppendText(path);
            }
        }

        /// <summary>
        /// Geometry.Parse throws on text that is not valid path markup; the catch only turns the
        /// box red, so the preview keeps the last geometry that parsed.
        /// </summary>
        private void txt_syntax_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                preview.Data = Geometry.Parse(txt_syntax.Text);
                txt_syntax.Background = new SolidColorBrush(Color.FromRgb(223, 255, 222));

            }
            catch
            {
                txt_syntax.Background = new SolidColorBrush(Color.FromRgb(255, 235, 235));
            }
        }

        /// <summary>
        /// Uniform scales the preview to fit the panel while keeping proportions; None draws the
        /// geometry at its raw coordinates, so small or far-off paths may look tiny or clipped.
        /// </summary>
        private void bt_enablestretch_Click(object sender, RoutedEventArgs e)
        {
            if (bt_enablestretch.IsChecked.Value)
                preview.Stretch = Stretch.Uniform;
            else
                preview.Stretch = Stretch.None;
        }

        /// <summary>
        /// In path markup an arc is "A size rotation largeArcFlag sweepFlag endPoint"; here the
        /// rotation is written as 45 and the large-arc flag as 0, so the five dialogs supply the
        /// two radii, the sweep flag and the end point. E.g. 20, 10, 1, 50, 60 give "A 20,10 45 0 1
        /// 50,60 ".
        /// </summary>
        private void bt_arc_Click(object sender, RoutedEventArgs e)
        {
            string path = "A ";
            InputParam[] inputs = new InputParam[5];
            inputs[0] = new InputParam(MainWindow, MainWindow.CurrentLanguage[241]);
            inputs[1] = new InputParam(MainWindow, MainWindow.CurrentLanguage[242]);
            inputs[2] = new InputParam(MainWindow, MainWindow.CurrentLanguage[243]);
            inputs[3] = new InputParam(MainWindow, MainWindow.CurrentLanguage[244]);
            inputs[4] = new InputParam(MainWindow, MainWindow.CurrentLanguage[245]);

            if (inputs[0].ShowDialog().Value)
            {
                path += inputs[0].GetParameter() + ",";
                if (inputs[1].ShowDialog().Value)
                {
                    path += inputs[1].GetParameter() + " 45 ";
                    if (inputs[2].ShowDialog().Value)
                    {
                        path += "0 " + inputs[2].GetParameter() + " ";

                        if (inputs[3].ShowDialog().Value)
                        {
                            path += inputs[3].GetParameter() + ",";
                            if (inputs[4].ShowDialog().Value)
                            {
                                path += inputs[4].GetParameter() + " ";

                                txt_syntax.AppendText(path);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// A cubic Bézier needs two control points and an end point, asked as six values in order
        /// and paired with commas, e.g. "C 0,0 10,20 30,0 ".
        /// </summary>
        private void bt_cubique_Click(object sender, RoutedEventArgs e)
        {
            string path = "C ";
            InputParam[] inputs = new InputParam[6];
            inputs[0] = new InputParam(MainWindow, MainWindow.CurrentLanguage[246]);
            inputs[1] = new InputParam(MainWindow, MainWindow.CurrentLanguage[247]);
            inputs[2] = new InputParam(MainWindow, MainWindow.CurrentLanguage[248]);
            inputs[3] = new InputParam(MainWindow, MainWindow.CurrentLanguage[249]);
            inputs[4] = new InputParam(MainWindow, MainWindow.CurrentLanguage[250]);
            inputs[5] = new InputParam(MainWindow, MainWindow.CurrentLanguage[251]);

            if (inputs[0].ShowDialog().Value)
            {
                path += inputs[0].GetParameter() + ",";
                if (inputs[1].ShowDialog().Value)
                {
                    path += inputs[1].GetParameter() + " ";
                    if (inputs[2].ShowDialog().Value)
                    {
                        path += inputs[2].GetParameter() + ",";

                        if (inputs[3].ShowDialog().Value)
                        {
                            path += inputs[3].GetParameter() + " ";
                            if (inputs[4].ShowDialog().Value)
                            {
                                path += inputs[4].GetParameter() + ",";
                                if (inputs[5].ShowDialog().Value)
                                {
                                    path += inputs[5].GetParameter() + " ";

                                    txt_syntax.AppendText(path);
                                }

                            }
                        }
                    }
                }
            }
        }



        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Editing in place requires the current element to be a ShapeElement whose Shape is a
        /// Path; both the filled shape and its border get separately parsed geometry, and PathData
        /// keeps the text for the next time the editor opens.
        /// </summary>
        private void bt_import_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MainWindow.Card.CurrentElement is ShapeElement)
                {
                    ShapeElement newShape = MainWindow.Card.CurrentElement as ShapeElement;
                    if (newShape.Shape is Path)
                    {
                        ((Path)newShape.Shape).Data = Geometry.Parse(txt_syntax.Text);
                        ((Path)newShape.ElementBorder).Data = Geometry.Parse(txt_syntax.Text);
                        newShape.PathData = txt_syntax.Text;
                    }
                    else
                    {
                        CreateShape();
                    }
                }
                else
                {
                    CreateShape();
                }

                // Reached only when nothing above threw, so a parse failure leaves the window open
                // with the text intact after the error message.
                this.Close();
            }
            catch
            {
                MessageBox.Show(MainWindow.CurrentLanguage[253], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// A shape is drawn as two overlaid paths: a white fill without stroke and a black outline
        /// without fill, both from the same text.
        /// </summary>
        void CreateShape()
        {
            Path path = new Path();
            path.Stroke = null;
            path.Fill = new SolidColorBrush(Colors.White);
            // Stretch.Fill scales the geometry to the element's size whatever its own coordinates,
            // so the 110 by 80 size set below decides the drawn size.
            path.Stretch = Stretch.Fill;

            path.Data = Geometry.Parse(txt_syntax.Text);

            Path pathborder = new Path();
            pathborder.Stroke = new SolidColorBrush(Colors.Black);
            pathborder.Fill = null;
            pathborder.Stretch = Stretch.Fill;

            pathborder.Data = Geometry.Parse(txt_syntax.Text);

            // The new element is created on MainWindow.Card with the fill path and its border
            // path, then resized and given the source text.
            ShapeElement shape = new ShapeElement(MainWindow.Card, path, pathborder);
            shape.SetNewSize(new Point(110, 80));
            shape.PathData = txt_syntax.Text;
            this.MainWindow.CheckPlans();
        }
    }
}
