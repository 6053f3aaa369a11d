/*
 * Runs a dialog where the user builds or edits a polygon by dragging numbered markers, adding
 * midpoints or deleting points, then writes the result to the card's current shape or hands a new
 * polygon to the main window. The editor owns the ordered list points and the displayed Polygon;
 * each PolygonPoint draws its own marker and label and, when moved, writes its location into
 * polygon.Points at its own index in that list, so both must keep the same order. UpdatePolygon
 * rebuilds polygon, labels and index combo box after each add or delete.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Shapes;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour PolygonEditor.xaml
    /// </summary>
    public partial class PolygonEditor : Window
    {
        /// <summary>
        /// Set when the mouse leaves the grid or a button is released, cleared on the next press;
        /// while set, grid mouse moves never drag a marker.
        /// </summary>
        bool mouseHaveLeaved = false;

        public MainWindow MainWindow { get; set; }
        public ShapeElement element = null;
        public Polygon polygon = null;
        /// <summary>
        /// Vertex order of the polygon; each marker's label shows its 1-based position here.
        /// </summary>
        public List<PolygonPoint> points = null;
        private PolygonPoint currentPoint;
        /// <summary>
        /// The marker the selected-point panel and grid dragging act on.
        /// </summary>
        public PolygonPoint CurrentPoint { get { return currentPoint; } set { SetCurrentPoint(value); } }
        /// <summary>
        /// True only when the editor opened on an existing polygon shape; it chooses between
        /// updating that shape and creating a new one on import.
        /// </summary>
        bool isShape;
        /// <summary>
        /// Constructeur de l'éditeur
        /// </summary>
        /// <param name="main">Fenêtre principale</param>
        public PolygonEditor(MainWindow main)
        {
            InitializeComponent();

            this.MainWindow = main;
            LoadLanguage();
        }
        /// <summary>
        /// Charger les polygones déjà créés, ou en charger des nouveaux
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The list must exist before any marker is built, because the PolygonPoint constructor
            // reads points.Count to number its label.
            points = new List<PolygonPoint>();
            polygon = new Polygon();
            polygon.Stroke = new SolidColorBrush(Colors.Black);
            polygon.StrokeThickness = 0.5;
            grid_polygon.Children.Add(polygon);
            // A new polygon starts as a 320 by 220 rectangle with corners at (40,40) and
            // (360,260).
            points.Add(new PolygonPoint(grid_polygon, new Point(40, 40), this));
            points.Add(new PolygonPoint(grid_polygon, new Point(360, 40), this));
            points.Add(new PolygonPoint(grid_polygon, new Point(360, 260), this));
            points.Add(new PolygonPoint(grid_polygon, new Point(40, 260), this));

            if (MainWindow.Card.CurrentShapeElement != null)
            {
                // Editing an existing polygon removes the four default markers from the grid and
                // creates one marker per point of the card's current element.
                if (MainWindow.Card.CurrentShapeElement.Shape is Polygon)
                {
                    isShape = true;
                    foreach (PolygonPoint poly in points)
                        poly.Delete();
                    points.Clear();
                    foreach (Point p in (MainWindow.Card.CurrentElement as ShapeElement).Points)
                        points.Add(new PolygonPoint(grid_polygon, p, this));
                }
            }
            UpdatePolygon();
        }
        /// <summary>
        /// Charger les traductions
        /// </summary>
        private void LoadLanguage()
        {
            Title = MainWindow.CurrentLanguage[118];
            bt_add_point.Content = MainWindow.CurrentLanguage[122]; //Add a new point
            lbl_insert.Content = MainWindow.CurrentLanguage[123]; //Insert

            cb_pointat.Items.Add(MainWindow.CurrentLanguage[124]); //before
            cb_pointat.Items.Add(MainWindow.CurrentLanguage[125]); //after
            cb_pointat.SelectedIndex = 0;

            cb_lockpos.Content = MainWindow.CurrentLanguage[127]; //Lock position
            lbl_horizpos.Content = MainWindow.CurrentLanguage[128]; //Horizontal position
            lbl_vertipos.Content = MainWindow.CurrentLanguage[129]; //Vertical position

            bt_polygonimport.Content = MainWindow.CurrentLanguage[119]; //Import polygon...

            gb_currentpoint.Header = MainWindow.CurrentLanguage[379]; //Selected point
            bt_delete.Content = MainWindow.CurrentLanguage[380]; //Delete
        }
        /// <summary>
        /// Mettre à jour le polygone
        /// </summary>
        private void UpdatePolygon()
        {
            // The selection is read before the items are cleared, then restored if that index
            // still exists, else reset to 0: deleting from four points with index 3 selected
            // leaves three items, so index 0 is selected.
            int index = cb_pointindex.SelectedIndex;
            polygon.Points = new PointCollection();
            cb_pointindex.Items.Clear();
            foreach (PolygonPoint p in points)
            {
                polygon.Points.Add(p.Location);
                // Replaces the provisional numbers markers got when created with their real
                // 1-based positions.
                p.Text.Content = (points.IndexOf(p) + 1);
                cb_pointindex.Items.Add(points.IndexOf(p) + 1);
            }

            if (index >= 0 && index < cb_pointindex.Items.Count && cb_pointindex.Items[index] != null)
                cb_pointindex.SelectedIndex = index;
            else
                cb_pointindex.SelectedIndex = 0;
        }
        /// <summary>
        /// Retourner les points sous forme de PointCollection
        /// </summary>
        /// <returns>La collection</returns>
        private PointCollection GetPoints()
        {
            // A new collection sized to the point count, filled in list order.
            PointCollection collection = new PointCollection(points.Count);
            foreach (PolygonPoint p in points)
                collection.Add(p.Location);
            return collection;
        }
        /// <summary>
        /// Evénements clavier et souris
        /// </summary>
        #region Events
        private void grid_polygon_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Handling moves on the whole grid lets a fast drag that slips off the 16-pixel marker
            // continue; it needs the marker's own press, no lock, and no leave or release since
            // the last press.
            if(CurrentPoint != null)
                if (CurrentPoint.isMouseDown && !CurrentPoint.PositionLocked)
                    if(!mouseHaveLeaved)
                        CurrentPoint.SetPosition(e.GetPosition(grid_polygon));
        }

        private void grid_polygon_MouseDown(object sender, MouseButtonEventArgs e)
        {
            mouseHaveLeaved = false;
        }

        /// <summary>
        /// Leaving the grid ends any drag, so the marker stays at its last position.
        /// </summary>
        private void grid_polygon_MouseLeave(object sender, MouseEventArgs e)
        {
            mouseHaveLeaved = true;
            if (CurrentPoint != null)
                CurrentPoint.isMouseDown = false;
        }
        private void grid_polygon_MouseUp(object sender, MouseButtonEventArgs e)
        {
            mouseHaveLeaved = true;
            if (CurrentPoint != null)
                CurrentPoint.isMouseDown = false;
        }
        #endregion
        /// <summary>
        /// Appliquer le polygone
        /// </summary>
        private void bt_polygonimport_Click(object sender, RoutedEventArgs e)
        {
            // Removes every marker and the displayed polygon from the grid before the points are
            // handed on.
            grid_polygon.Children.Clear();
            if (isShape)
            {
                // The current shape's points are replaced from the editor, then
                // UpdatePointsLocation is called on it.
                ShapeElement e2 = MainWindow.Card.CurrentShapeElement;
                e2.Points = this.GetPoints();
                this.MainWindow.Card.CurrentShapeElement.Points = polygon.Points;
                e2.UpdatePointsLocation();
            }
            else
            {
                // A new 400 by 300 unfilled polygon gets a cloned copy of the points, and is
                // passed with the displayed polygon and a separate point collection to AddPolygon.
                Polygon p = new Polygon();
                p.Width = 400;
                p.Height = 300;
                p.Stroke = new SolidColorBrush(Colors.Black);
                p.Fill = null;
                p.Points = this.polygon.Points.Clone();
                MainWindow.AddPolygon(this.polygon, p, GetPoints());
            }
            Close();
        }

        /// <summary>
        /// Inserts the midpoint of the edge next to the point selected in cb_pointindex, treating
        /// the list as a ring. With the default rectangle and index 1 selected, before gives
        /// (200,40) inserted at index 1; after gives (360,150), the midpoint of (360,40) and
        /// (360,260), inserted at index 2.
        /// </summary>
        private void bt_add_point_Click(object sender, RoutedEventArgs e)
        {
            /*
             * Ajouter ou insérer un nouveau point au polygone
             */
            int index = cb_pointindex.SelectedIndex;
            Point pt;
            PolygonPoint pp;
            //Sans point, le nouveau point prend la place du premier point par défaut
            if (points.Count == 0)
            {
                // With no points there is no edge to split, so the first default corner is used.
                points.Add(new PolygonPoint(grid_polygon, new Point(40, 40), this));
                UpdatePolygon();
                return;
            }
            #region SetPointPosition
            //Si on insère le nouveau point avant
            if (cb_pointat.SelectedIndex == 0)
            {
                // Before the first point, the edge split is the closing one from the last point
                // back to the first.
                if (index == 0)
                {
                    Point lastPt = points[points.Count - 1].Location;
                    pt = new Point((lastPt.X + points[0].Location.X) / 2, (points[points.Count -1].Location.Y + points[0].Location.Y) / 2);
                }
                else
                {
                    Point lastPt = points[index - 1].Location;
                    pt = new Point((lastPt.X + points[index].Location.X) / 2, (points[index-1].Location.Y + points[index].Location.Y) /2 );
                }
            }
            //Si on insère le point après
            else
            {
                // After the last point, the closing edge to the first point is split too.
                if (index == points.Count -1)
                {
                    Point pnt = points[points.Count -1].Location;
                    pt = new Point((pnt.X + points[0].Location.X) / 2, (points[points.Count -1].Location.Y + points[0].Location.Y) / 2);
                }
                else
                {
                    Point nextPt = points[index + 1].Location;
                    pt = new Point((nextPt.X + points[index].Location.X) / 2, (points[index+1].Location.Y + points[index].Location.Y) / 2);
                }
            }
            #endregion
            //Création du point
            pp = new PolygonPoint(grid_polygon, pt, this);
            //Si le point est inséré avant
            if (cb_pointat.SelectedIndex == 0)
            {
                // Appending equals inserting before the first point, since the ring closes from
                // the last point to the first.
                if (index == 0)
                {
                    points.Add(pp);
                }
                else
                    points.Insert(index, pp);
            }
            //Si le point est inséré après
            else
            {
                if (index == points.Count -1)
                {
                    // Index 0 places the point after the last one in ring order, shifting every
                    // other number up by one.
                    points.Insert(0, pp);
                }
                else
                    points.Insert(index + 1, pp);
            }
            UpdatePolygon();
        }

        private void cb_lockpos_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPoint != null)
            {
                CurrentPoint.PositionLocked = cb_lockpos.IsChecked.Value;
            }
        }

        /// <summary>
        /// Each slider moves the current point along one axis and keeps the other coordinate;
        /// SetPosition writes the same value back, which raises no further change.
        /// </summary>
        private void tb_horizpos_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (CurrentPoint != null)
            {
                lbl_horizposvalue.Content = Math.Round(tb_horizpos.Value).ToString();
                CurrentPoint.SetPosition(new Point(tb_horizpos.Value, CurrentPoint.Location.Y));
            }
        }

        private void tb_vertipos_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (CurrentPoint != null)
            {
                lbl_vertiposvalue.Content = Math.Round(tb_vertipos.Value).ToString();
                CurrentPoint.SetPosition(new Point(CurrentPoint.Location.X, tb_vertipos.Value));
            }
        }
        /// <summary>
        /// A null point only disables the selected-point panel.
        /// </summary>
        private void SetCurrentPoint(PolygonPoint point)
        {
            if (point != null)
            {
                currentPoint = point;
                lbl_xpos.Content = Math.Round(CurrentPoint.Location.X);
                lbl_ypos.Content = Math.Round(CurrentPoint.Location.Y);
                tb_horizpos.Value = CurrentPoint.Location.X;
                tb_vertipos.Value = CurrentPoint.Location.Y;
                cb_lockpos.IsChecked = CurrentPoint.PositionLocked;
                gb_currentpoint.IsEnabled = true;
            }
            else
            {
                gb_currentpoint.IsEnabled = false;
            }
        }

        private void sv_left_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // grid_left may still be null when the size changes, so it is checked before copying
            // the scroll viewer's height.
            if (grid_left != null)
            {
                grid_left.Height = sv_left.Height;
            }
        }
        private void bt_delete_Click(object sender, RoutedEventArgs e)
        {
            // Removes the marker visuals, then the point, then rebuilds so the remaining labels
            // and combo entries are renumbered; a current point is expected.
            CurrentPoint.Delete();
            points.Remove(CurrentPoint);
            CurrentPoint = null;
            UpdatePolygon();
        }
    }
    /// <summary>
    /// Classe correspondant à la représentation d'un point du polygone
    /// </summary>
    public class PolygonPoint
    {
        /// <summary>
        /// 16 by 16 marker whose margin places its centre on Location.
        /// </summary>
        private Ellipse ellipse;
        /// <summary>
        /// True from a press on this marker until release or leaving the grid; both the marker's
        /// and the grid's move handlers drag only while it holds.
        /// </summary>
        public bool isMouseDown = false;
        /// <summary>
        /// Fill whose two stops SetCurrentValue recolours for the normal, selected and locked
        /// states.
        /// </summary>
        private LinearGradientBrush gradient;
        private bool posLocked;

        public Point Location { get; set; }
        public Grid Parent { get; set; }
        public PolygonEditor Editor { get; set; }
        public Label Text { get; set; }
        public bool PositionLocked
        {
            get
            {
                return posLocked;
            }
            set
            {
                posLocked = value;
                SetLockedPosition();
            }
        }
        /// <summary>
        /// Construction du point
        /// </summary>
        /// <param name="parent">Panel parent</param>
        /// <param name="position">Position</param>
        /// <param name="editor">Editeur utilisé</param>
        public PolygonPoint(Grid parent, Point position, PolygonEditor editor)
        {
            ellipse = new Ellipse();
            ellipse.Stroke = new SolidColorBrush(Colors.Black);
            ellipse.StrokeThickness = 0.5;
            ellipse.Width = 16;
            ellipse.Height = 16;
            gradient = new LinearGradientBrush();
            gradient.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromRgb(252, 252, 252), 0.0));
            gradient.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromRgb(212, 222, 255), 1.0));
            ellipse.Fill = gradient;
            ellipse.VerticalAlignment = VerticalAlignment.Top;
            ellipse.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With top-left alignment, offsetting by half the 16-pixel size centres the marker on
            // the position.
            ellipse.Margin = new Thickness(position.X - 8, position.Y - 8, 0, 0);
            parent.Children.Add(ellipse);
            this.Location = position;
            Text = new Label();
            // Provisional number from the current list length; UpdatePolygon replaces it with the
            // real position.
            Text.Content = editor.points.Count + 1;
            Text.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // The label sits 10 right of and 16 above the point so it does not cover the marker.
            Text.Margin = new Thickness(position.X + 10, position.Y - 16, 0, 0);
            Text.FontSize = 16;
            parent.Children.Add(Text);
            ellipse.MouseDown += new MouseButtonEventHandler(ellipse_MouseDown);
            ellipse.MouseMove += new MouseEventHandler(ellipse_MouseMove);
            ellipse.MouseUp += new MouseButtonEventHandler(ellipse_MouseUp);
            this.Parent = parent;
            this.Editor = editor;
        }

        /// <summary>
        /// Restores the previous current marker's colours, starts a drag unless locked, then makes
        /// this marker current and highlights it.
        /// </summary>
        void ellipse_MouseDown(object sender, MouseEventArgs args)
        {
            if(Editor.CurrentPoint != null)
                Editor.CurrentPoint.SetCurrentValue(false);
            if(!PositionLocked)
                isMouseDown = true;
            Editor.CurrentPoint = this;
            SetCurrentValue(true);
        }
        void ellipse_MouseMove(object sender, System.Windows.Input.MouseEventArgs args)
        {
            if(isMouseDown && !PositionLocked)
                SetPosition(args.GetPosition(Parent));
        }
        /// <summary>
        /// Moves marker and label, writes the location into Editor.polygon.Points at this point's
        /// index in Editor.points, and mirrors the coordinates into the editor's labels and
        /// sliders.
        /// </summary>
        public void SetPosition(Point pos)
        {
            ellipse.Margin = new Thickness(pos.X - 8, pos.Y - 8, 0, 0);
            Text.Margin = new Thickness(pos.X + 10, pos.Y - 16, 0, 0);
            Editor.polygon.Points[Editor.points.IndexOf(this)] = pos;
            this.Location = pos;
            Editor.lbl_xpos.Content = Math.Round(Location.X);
            Editor.lbl_ypos.Content = Math.Round(Location.Y);
            Editor.tb_horizpos.Value = Location.X;
            Editor.tb_vertipos.Value = Location.Y;
        }
        void ellipse_MouseUp(object sender, System.Windows.Input.MouseEventArgs args)
        {
            isMouseDown = false;
        }
        /// <summary>
        /// State picks the selected or normal colours, but a locked point always ends with the red
        /// locked colours.
        /// </summary>
        private void SetCurrentValue(bool state)
        {
            if (state)
            {
                gradient.GradientStops[0].Color = System.Windows.Media.Color.FromRgb(229, 255, 253);
                gradient.GradientStops[1].Color = System.Windows.Media.Color.FromRgb(155, 217, 252);
            }
            else
            {
                gradient.GradientStops[0].Color = System.Windows.Media.Color.FromRgb(252, 252, 252);
                gradient.GradientStops[1].Color = System.Windows.Media.Color.FromRgb(212, 222, 255);
            }
            if (PositionLocked)
            {
                gradient.GradientStops[0].Color = System.Windows.Media.Color.FromRgb(255, 226, 226);
                gradient.GradientStops[1].Color = System.Windows.Media.Color.FromRgb(248, 121, 121);
            }
            
        }
        /// <summary>
        /// Appliquer un marqueur différent en fonction de la sélection (sélectionné ou verrouillé)
        /// </summary>
        private void SetLockedPosition()
        {
            // In this editor the lock box changes the lock of the current point, so it is
            // recoloured as selected, which shows red when locked.
            SetCurrentValue(true);
        }
        /// <summary>
        /// Supprimer le point
        /// </summary>
        public void Delete()
        {
            // Only the visuals leave the grid; the caller must also remove the point from
            // Editor.points and call UpdatePolygon, as bt_delete_Click does.
            Parent.Children.Remove(ellipse);
            Parent.Children.Remove(Text);
        }
    }
}
