/*
 * Wraps a WPF Shape as a card element, pairing a fill shape with a separate outline shape and one
 * drop shadow effect. Each styling property stores its value in a ShapeAttributes field and pushes
 * it at once to the matching visual, so getters report stored values rather than reading the
 * visuals back. The constructor applies defaults, registers the element with the card and sizes it
 * to 100 by 100; SetNewSize then keeps the shape, border, container and polygon points in step.
 * SetCopy copies geometry and styling onto another ShapeElement, and GetShapeType yields an empty
 * shape of the same kind.
 */
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;

namespace EasyCreateCard4
{
    public class ShapeElement : DrawableObject
    {

        /// <summary>
        /// Backing store for every styling property below; because this is a field and not a
        /// property, setters can change its members in place.
        /// </summary>
        ShapeAttributes attr;

        #region Properties

        /// <summary>
        /// Carries the fill, opacity and shadow; its own stroke is cleared in the constructor so
        /// outlines come only from ElementBorder.
        /// </summary>
        public Shape Shape
        {
            get;
            set;
        }

        /// <summary>
        /// Separate shape of the same kind laid over Shape; it has no fill and draws only the
        /// stroke, dash pattern and border opacity.
        /// </summary>
        public Shape ElementBorder
        {
            get;
            set;
        }
        #endregion

        #region Variables

        /// <summary>
        /// One effect object reused for the element's lifetime; shadow setters update it even while
        /// shadows are off, so turning them on shows the latest values.
        /// </summary>
        private System.Windows.Media.Effects.DropShadowEffect shadow;
        /// <summary>
        /// Cached dash pattern applied when EnableDashes is switched on; it is kept as its own
        /// collection, separate from the one the DashArray setter applies.
        /// </summary>
        DoubleCollection dashCollection;
        /// <summary>
        /// True only while the constructor runs, so its SetNewSize call skips polygon point
        /// rescaling.
        /// </summary>
        bool initialization = true;

        #endregion


        #region Shapes Attributes

        public Brush ShapeColor
        {
            get
            {
                return attr.ShapeColor;
            }
            set
            {
                attr.ShapeColor = value;
                this.Shape.Fill = value;
            }
        }

        public bool IsMonochrome
        {
            get
            {
                return attr.IsMonochrome;
            }
            set
            {

                // Only the flag is stored here; the fill is simply re-assigned from the stored
                // ShapeColor.
                attr.IsMonochrome = value;
                this.Shape.Fill = ShapeColor;
            }
        }
        
        public double ShapeOpacity
        {
            get
            {
                return attr.ShapeOpacity;
            }
            set
            {
                attr.ShapeOpacity = value;
                // Stored as a percentage and applied as a fraction, e.g. 50 gives Shape.Opacity
                // 0.5.
                this.Shape.Opacity = value / 100;
            }
        }

        public bool EnableShadows
        {
            get
            {
                return attr.EnableShadows;
            }
            set
            {
                attr.EnableShadows = value;
                // Attaches or detaches the shared shadow object; the shadow's settings are left
                // untouched either way.
                SetShadowEffect();
            }
        }

        public System.Windows.Media.Color ShadowColor
        {
            get
            {
                return attr.ShadowColor;
            }
            set
            {
                attr.ShadowColor = value;
                shadow.Color = value;
            }
        }

        public double ShadowDirection
        {
            get
            {
                return attr.ShadowDirection;
            }
            set
            {
                attr.ShadowDirection = value;
                // The stored angle is shifted by 90 degrees before use, e.g. the constructor
                // default 235 gives an effect direction of 325.
                shadow.Direction = value + 90;
            }
        }

        public double ShadowDepth
        {
            get
            {
                return attr.ShadowDepth;
            }
            set
            {
                attr.ShadowDepth = value;
                shadow.ShadowDepth = value;
            }
        }

        public double ShadowOpacity
        {
            get
            {
                return attr.ShadowOpacity;
            }
            set
            {
                attr.ShadowOpacity = value;
                // Percentage to fraction, so the default 50 becomes an effect opacity of 0.5.
                shadow.Opacity = value / 100;
            }
        }

        public double ShadowBlur
        {
            get
            {
                return attr.ShadowBlur;
            }
            set
            {
                attr.ShadowBlur = value;
                shadow.BlurRadius = value;
            }
        }

        public System.Windows.Media.PointCollection Points
        {
            get;
            set;
        }
        #endregion

        #region Size

        /// <summary>
        /// Setting this resizes only the container Element; SetNewSize sets it last with the
        /// shape's final size, so container and shape agree.
        /// </summary>
        public System.Windows.Point DataSize
        {
            get
            {
                return attr.DataSize;
            }
            set
            {
                attr.DataSize = value;
                // size
                Element.Width = value.X;
                Element.Height = value.Y;
            }
        }

        #endregion

        #region Border Attributes
        public bool ShowBorder
        {
            get
            {
                return attr.ShowBorder;
            }
            set
            {
                if (value)
                {
                    ElementBorder.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // Hidden keeps the border in layout, so hiding it does not shift or resize the
                    // element.
                    ElementBorder.Visibility = System.Windows.Visibility.Hidden;
                }
                attr.ShowBorder = value;
            }
        }

        public System.Windows.Media.Color BorderColor
        {
            get
            {
                return attr.BorderColor;
            }
            set
            {
                attr.BorderColor = value;
                // A new brush is built on each set, so the border never shares a brush with
                // another element.
                ElementBorder.Stroke = new SolidColorBrush(value);
            }
        }

        public double BorderThickness
        {
            get
            {
                return attr.BorderThickness;
            }
            set
            {
                attr.BorderThickness = value;
                ElementBorder.StrokeThickness = value;
            }
        }

        public double BorderOpacity
        {
            get
            {
                return attr.BorderOpacity;
            }
            set
            {
                attr.BorderOpacity = value;
                ElementBorder.Opacity = value / 100;
            }
        }

        public bool EnableDashes
        {
            get
            {
                return attr.EnableDashes;
            }
            set
            {
                attr.EnableDashes = value;
                // When on, the cached dashCollection is used, which is null if DashArray was last
                // set to null.
                if (attr.EnableDashes)
                {
                    ElementBorder.StrokeDashArray = dashCollection;
                }
                else
                {
                    ElementBorder.StrokeDashArray = null;
                }
            }
        }

        public double[] DashArray
        {
            get
            {
                return attr.DashArray;
            }
            set
            {
                // The check reads the dash flag before the new array is stored; with dashes off
                // the border stays solid and the pattern is only cached.
                if (attr.EnableDashes)
                {
                    ElementBorder.StrokeDashArray = new DoubleCollection(value);
                }
                else
                {
                    ElementBorder.StrokeDashArray = null;
                }
                // The cache is refreshed whether or not dashes are on, so a later EnableDashes =
                // true picks up this pattern.
                if (value != null)
                {
                    dashCollection = new DoubleCollection(value);
                }
                else
                {
                    dashCollection = null;
                }
                attr.DashArray = value;
            }
        }

        /// <summary>
        /// Stored only; setting DashLength or DashSpacing does not change DashArray or the border's
        /// dash pattern.
        /// </summary>
        public double DashLength
        {
            get;
            set;
        }

        public double DashSpacing
        {
            get;
            set;
        }

        #endregion Border Attributes


        #region Gradient or solid Color 'memory'

        /// <summary>
        /// Remembers the last gradient choice; nothing in this class applies it to the fill, and
        /// SetCopy only passes it on.
        /// </summary>
        internal GradientType GradientType
        {
            get;
            set;
        }

        /// <summary>
        /// These brushes and the values below keep fill settings between edits; the radial brush
        /// defaults to three stops at 0, 0.5 and 1, matching Radial_Offset 0.5.
        /// </summary>
        internal RadialGradientBrush RadialGradientTemp
        {
            get;
            set;
        }

        internal LinearGradientBrush LinearGradientTemp
        {
            get;
            set;
        }

        internal Brush SolidColorTemp
        {
            get;
            set;
        }

        /// <summary>
        /// Geometry markup for Path shapes; SetCopy and GetShapeType parse it with Geometry.Parse
        /// to rebuild the path.
        /// </summary>
        internal string PathData
        {
            get;
            set;
        }

        internal System.Windows.Media.Color Solid_Color
        {
            get;
            set;
        }

        internal System.Windows.Point Linear_StartPoint
        {
            get;
            set;
        }

        internal System.Windows.Point Linear_EndPoint
        {
            get;
            set;
        }

        internal System.Windows.Media.Color Linear_Color1
        {
            get;
            set;
        }

        internal System.Windows.Media.Color Linear_Color2
        {
            get;
            set;
        }

        internal System.Windows.Point Radial_GradientOrigin
        {
            get;
            set;
        }

        internal System.Windows.Point Radial_Center
        {
            get;
            set;
        }

        internal double Radial_Offset
        {
            get;
            set;
        }

        internal System.Windows.Media.Color Radial_Color1
        {
            get;
            set;
        }

        internal System.Windows.Media.Color Radial_Color2
        {
            get;
            set;
        }

        internal System.Windows.Media.Color Radial_Color3
        {
            get;
            set;
        }

        #endregion Gradient or solid Color 'memory'

        #region Methods and Functions

        /// <summary>
        /// Builds the element around a caller-supplied fill shape and border shape of the same
        /// kind; the order of steps matters because the shadow setters dereference the effect
        /// object.
        /// </summary>
        public ShapeElement(CardObject card, Shape type, Shape border)
            : base(card)
        {
            // Shape creation
            this.Shape = type;
            // The stroke is cleared so only ElementBorder draws an outline and the two never
            // double up.
            this.Shape.Stroke = null;

            // Shape attributes default
            this.ShapeColor = new SolidColorBrush(System.Windows.Media.Colors.White);
            this.ShapeOpacity = 100;

            // The border is aligned to the top-left so it sits on the fill shape at the
            // container's origin.
            ElementBorder = border;
            ElementBorder.Fill = null;
            ElementBorder.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            ElementBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            // Must be created before the shadow setters below run, since each one writes straight
            // into this object.
            shadow = new System.Windows.Media.Effects.DropShadowEffect();
            this.ShadowDirection = 235;
            this.ShadowDepth = 4;
            this.ShadowBlur = 7;
            this.ShadowOpacity = 50;
            this.ShadowColor = System.Windows.Media.Colors.Black;
            // EnableShadows is not set here, so it keeps the struct default false and no effect is
            // attached.
            this.shadow.RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality;

            this.ShowBorder = true;
            this.BorderOpacity = 100;
            this.BorderColor = System.Windows.Media.Colors.Black;
            this.BorderThickness = 1;
            // Dashes are turned off before DashArray is set, so the default 4,4 pattern is cached
            // but the border starts solid.
            this.EnableDashes = false;
            this.DashArray = new double[] { 4, 4 };
            this.DashLength = 4;
            this.DashSpacing = 4;

            // Polygon coordinates are kept in a 400 by 300 reference space; UpdatePointsLocation
            // scales them to the current size.
            this.Points = new PointCollection();

            // Gradient or solid color 'memory'
            LinearGradientTemp = new LinearGradientBrush();

            // StartPoint is left at the brush default (0,0), matching Linear_StartPoint below.
            LinearGradientTemp.EndPoint = new Point(1, 1);
            LinearGradientTemp.GradientStops.Add(
               new GradientStop(System.Windows.Media.Color.FromRgb(128,255,255), 0.0));
            LinearGradientTemp.GradientStops.Add(
               new GradientStop(System.Windows.Media.Colors.Blue, 1));

            Linear_StartPoint = new Point(0, 0);
            Linear_EndPoint = new Point(1, 1);
            Linear_Color1 = System.Windows.Media.Color.FromRgb(128, 255, 255);
            Linear_Color2 = System.Windows.Media.Colors.Blue;


            RadialGradientTemp = new RadialGradientBrush();
            RadialGradientTemp.Center = new Point(0.5, 0.5);
            RadialGradientTemp.GradientStops.Add(
               new GradientStop(System.Windows.Media.Color.FromRgb(128, 255, 255), 0.0));
            RadialGradientTemp.GradientStops.Add(
               new GradientStop(System.Windows.Media.Color.FromRgb(0, 128, 255), 0.5));
            RadialGradientTemp.GradientStops.Add(
               new GradientStop(System.Windows.Media.Colors.Blue, 1));

            Radial_GradientOrigin = new Point(0.5, 0.5);
            Radial_Center = new Point(0.5, 0.5);
            Radial_Offset = 0.5;
            Radial_Color1 = System.Windows.Media.Color.FromRgb(128, 255, 255);
            Radial_Color2 = System.Windows.Media.Color.FromRgb(0, 128, 255);
            Radial_Color3 = System.Windows.Media.Colors.Blue;

            SolidColorTemp = new SolidColorBrush(System.Windows.Media.Colors.White);
            Solid_Color = System.Windows.Media.Colors.White;

            // Adding the shape to the card
            card.Shapes.Add(this);

            // Shape creation
            Element.Children.Add(this.Shape);

            // Added after the fill shape so the outline renders on top of it.
            Element.Children.Add(ElementBorder);

            // Runs while initialization is still true, so point rescaling is skipped on this first
            // sizing.
            SetNewSize(100, 100);
            initialization = false;

            // The newly built shape becomes the card's current element.
            card.CurrentElement = this;

        }


        /// <summary>
        /// Convenience overload that splits a point into width (X) and height (Y).
        /// </summary>
        public void SetNewSize(System.Windows.Point size)
        {
            this.SetNewSize(size.X, size.Y);
        }

        /// <summary>
        /// Clamps each side to at least 10, e.g. (4, 250) becomes (10, 250); then sizes the shape,
        /// rescales polygon points, matches container and border to the shape and records DataSize.
        /// </summary>
        protected override void SetNewSize(double width, double height)
        {
            if (width < 10) width = 10;
            if (height < 10) height = 10;
            this.Shape.Width = width;
            this.Shape.Height = height;

            // Rescaling may enlarge Shape by the shadow depth, and the container and border copy
            // Shape's size afterwards, e.g. 200 by 150 with depth 4 ends at 204 by 154.
            if (!initialization)
            {
                // update points location
                UpdatePointsLocation();
            }


            // Set background size.
            this.Element.Width = this.Shape.Width;
            this.Element.Height = this.Shape.Height;

            // Border size
            ElementBorder.Width = this.Element.Width;
            ElementBorder.Height = this.Element.Height;

            // DataSize records the final shape size, shadow growth included.
            this.DataSize = new System.Windows.Point(this.Shape.Width, this.Shape.Height);

            // The base receives the clamped values, not any shadow-enlarged size.
            base.SetNewSize(width, height);

        }

        /// <summary>
        /// Maps each stored point from the 400 by 300 reference space to the shape's size, e.g.
        /// point (200,150) on a 100 by 100 shape becomes (50,50); other shape kinds are left
        /// untouched.
        /// </summary>
        public void UpdatePointsLocation()
        {
            if (this.Shape is Polygon)
            {
                Polygon poly = Shape as Polygon;
                poly.Points = Points.Clone();
                // Points were cloned first so the target has the right count, and each entry is
                // then replaced with its scaled value.
                for (int pt = 0; pt < poly.Points.Count; pt++)
                {
                    poly.Points[pt] =
                        new Point(Points[pt].X * (Shape.Width / 400), Points[pt].Y * (Shape.Height / 300));
                }

                // Expects ElementBorder to be a Polygon as well, with the same scaled points so
                // the outline matches the fill.
                Polygon polyBorder = ElementBorder as Polygon;
                polyBorder.Points = Points.Clone();
                for (int pt = 0; pt < polyBorder.Points.Count; pt++)
                {
                    polyBorder.Points[pt] =
                        new Point(Points[pt].X * (Shape.Width / 400), Points[pt].Y * (Shape.Height / 300));
                }


                // With shadows on, the shape grows by the shadow depth on each side so the offset
                // shadow has room.
                if (EnableShadows)
                {
                    this.Shape.Height += shadow.ShadowDepth;
                    this.Shape.Width += shadow.ShadowDepth;
                }
            }
        }

        /// <summary>
        /// Unregisters from the card's shape list before the base removal runs.
        /// </summary>
        public override void Delete()
        {
            Card.Shapes.Remove(this);
            base.Delete();
        }

        /// <summary>
        /// The same effect instance is attached each time, so shadow settings survive toggling.
        /// </summary>
        private void SetShadowEffect()
        {
            if (this.EnableShadows)
            {
                this.Shape.Effect = shadow;
            }
            else
            {
                this.Shape.Effect = null;
            }
        }

        /// <summary>
        /// Copies this element's fill memory, styling, geometry, symmetry, grouping and layering
        /// onto element, then sizes it to match this one.
        /// </summary>
        public void SetCopy(ShapeElement element)
        {
            // Gradient 'memory'
            element.GradientType = this.GradientType;
            // Brushes are assigned by reference, so both elements share the same temp brush
            // objects afterwards.
            element.SolidColorTemp = this.SolidColorTemp;
            element.LinearGradientTemp = this.LinearGradientTemp;
            element.RadialGradientTemp = this.RadialGradientTemp;
            element.PathData = this.PathData;
            element.Solid_Color = this.Solid_Color;
            element.Linear_StartPoint = this.Linear_StartPoint;
            element.Linear_EndPoint = this.Linear_EndPoint;
            element.Linear_Color1 = this.Linear_Color1;
            element.Linear_Color2 = this.Linear_Color2;
            element.Radial_GradientOrigin = this.Radial_GradientOrigin;
            element.Radial_Center = this.Radial_Center;
            element.Radial_Offset = this.Radial_Offset;
            element.Radial_Color1 = this.Radial_Color1;
            element.Radial_Color2 = this.Radial_Color2;
            element.Radial_Color3 = this.Radial_Color3;

            // Default attributes
            element.BorderColor = this.BorderColor;
            element.BorderOpacity = this.BorderOpacity;
            element.BorderThickness = this.BorderThickness;
            // DashArray is set before EnableDashes so that enabling dashes afterwards applies the
            // freshly cached pattern.
            element.DashArray = this.DashArray;
            element.DashLength = this.DashLength;
            element.DashSpacing = this.DashSpacing;
            element.EnableDashes = this.EnableDashes;
            element.Rotation = this.Rotation;
            element.ShowBorder = this.ShowBorder;
            element.IsMonochrome = this.IsMonochrome;
            element.ShapeColor = this.ShapeColor;
            element.ShapeOpacity = this.ShapeOpacity;
            element.EnableShadows = this.EnableShadows;
            element.ShadowColor = this.ShadowColor;
            element.ShadowDirection = this.ShadowDirection;
            element.ShadowDepth = this.ShadowDepth;
            element.ShadowOpacity = this.ShadowOpacity;
            element.ShadowBlur = this.ShadowBlur;
            // The point collection is shared, not copied, so later changes to one element's Points
            // affect the other.
            element.Points = this.Points;
            element.DataSize = this.DataSize;

            // Shape type
            if (element.Shape is Polygon)
            {
                (element.Shape as Polygon).Points = Points.Clone();
                (element.ElementBorder as Polygon).Points = Points.Clone();

                // Raw reference-space points need a 400 by 300 shape; the SetNewSize call at the
                // end rescales them to the real size.
                element.Shape.Width = 400;
                element.Shape.Height = 300;
            }
            else if (element.Shape is Path)
            {
                (element.Shape as Path).Data = System.Windows.Media.Geometry.Parse(PathData);
                (element.ElementBorder as Path).Data = System.Windows.Media.Geometry.Parse(PathData);
                (element.Shape as Path).Stretch = Stretch.Fill;
                (element.ElementBorder as Path).Stretch = Stretch.Fill;
            }

            // Symmetry
            element.HorizontalSymmetry = this.HorizontalSymmetry;
            element.VerticalSymmetry = this.VerticalSymmetry;

            // Group
            element.GroupParent = this.GroupParent;

            // Z-layer statements
            element.AlwaysToBack = this.AlwaysToBack;
            element.AlwaysToFront = this.AlwaysToFront;
            // Registers the copy in the card's back or front lists alongside this element.
            if (this.AlwaysToBack)
            {
                this.Card.BackObjects.Add(element);
            }
            if (this.AlwaysToFront)
            {
                this.Card.FrontObjects.Add(element);
            }

            // The copy joins the same group as this element.
            if (this.GroupParent != null)
            {
                this.GroupParent.AddElement(element);
            }

            // size update
            element.SetNewSize(Element.Width, Element.Height);
        }

        /// <summary>
        /// Returns a new, empty shape of the same kind, for building a copy that SetCopy can then
        /// fill in.
        /// </summary>
        public Shape GetShapeType()
        {
            if (this.Shape is System.Windows.Shapes.Rectangle)
            {
                return new System.Windows.Shapes.Rectangle();
            }
            if (this.Shape is Ellipse)
            {
                return new Ellipse();
            }
            if (this.Shape is Polygon)
            {
                // A polygon gets its own copy of the points at the 400 by 300 reference size.
                return new Polygon { Width = 400, Height = 300, Points = new PointCollection(this.Points) };
            }
            else
            {
                // Every shape that is not a rectangle, ellipse or polygon is rebuilt as a path
                // parsed from PathData.
                return new System.Windows.Shapes.Path { Data =  System.Windows.Media.Geometry.Parse(PathData) };
            }
        }


        #endregion

    }
}
