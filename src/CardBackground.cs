/*
 * Holds a card's background settings: the fill colours with their gradient defaults, and the
 * border settings. The border settings are kept in a BorderAttributes value and applied straight
 * to the card's CardBorder shape as they are set. Because those setters touch Card.CardBorder,
 * Card must be assigned before any of them runs, which the constructor does first.
 */
using System.Windows.Media;

namespace EasyCreateCard4
{
    /// <summary>
    /// Plain value holding the border settings; CardBackground keeps one copy and its getters
    /// return the fields of that copy.
    /// </summary>
    public struct BorderAttributes
    {
        public bool ShowBorder { get; set; }
        public Color BorderColor { get; set; }
        public double BorderThickness { get; set; }
        public double BorderOpacity { get; set; }
        public bool EnableDashes { get; set; }
        public double[] DashArray { get; set; }
    }

    public sealed class CardBackground
    {
        #region Vars

        private BorderAttributes attr;
        /// <summary>
        /// Cached dash pattern built from DashArray; EnableDashes applies it when dashes are turned
        /// on.
        /// </summary>
        private DoubleCollection dashCollection;

        #endregion

        #region Properties

        public CardObject Card { get; set; }
        public Brush MainColor { get; set; }
        /// <summary>
        /// The fill brushes and their component colours and points are kept side by side, and the
        /// constructor gives both the same default stops.
        /// </summary>
        internal GradientType GradientType { get; set; }
        internal RadialGradientBrush RadialGradientTemp { get; set; }
        internal LinearGradientBrush LinearGradientTemp { get; set; }
        internal Brush SolidColorTemp { get; set; }
        internal string PathData { get; set; }
        internal Color Solid_Color { get; set; }
        internal System.Windows.Point Linear_StartPoint { get; set; }
        internal System.Windows.Point Linear_EndPoint { get; set; }
        internal Color Linear_Color1 { get; set; }
        internal Color Linear_Color2 { get; set; }
        internal System.Windows.Point Radial_GradientOrigin { get; set; }
        internal System.Windows.Point Radial_Center { get; set; }
        internal double Radial_Offset { get; set; }
        internal Color Radial_Color1 { get; set; }
        internal Color Radial_Color2 { get; set; }
        internal Color Radial_Color3 { get; set; }

        public bool ShowBorder
        {
            get { return attr.ShowBorder; }
            set
            {
                // Hidden, unlike Collapsed, keeps the border's layout space while it is not shown.
                if (value) Card.CardBorder.Visibility = System.Windows.Visibility.Visible;
                else Card.CardBorder.Visibility = System.Windows.Visibility.Hidden;

                attr.ShowBorder = value;
            }
        }

        public Color BorderColor
        {
            get { return attr.BorderColor; }
            set
            {
                attr.BorderColor = value; Card.CardBorder.Stroke = new SolidColorBrush(value);
            }
        }

        public double BorderThickness
        {
            get { return attr.BorderThickness; }
            set { attr.BorderThickness = value; Card.CardBorder.StrokeThickness = value; }
        }

        public double BorderOpacity
        {
            get { return attr.BorderOpacity; }
            // Opacity is taken as a percentage: 100 gives 1.0 on the shape and 50 gives 0.5.
            set { attr.BorderOpacity = value; Card.CardBorder.Opacity = value / 100; }
        }

        public bool EnableDashes
        {
            get { return attr.EnableDashes; }
            set { attr.EnableDashes = value; if (attr.EnableDashes) Card.CardBorder.StrokeDashArray = dashCollection; else Card.CardBorder.StrokeDashArray = null; }
        }

        public double[] DashArray
        {
            get { return attr.DashArray; }
            // The pattern reaches the shape only while dashes are enabled, but it is cached either
            // way, so enabling dashes later applies it; null clears the cache.
            set
            {
                if (attr.EnableDashes) Card.CardBorder.StrokeDashArray = new DoubleCollection(value);
                else Card.CardBorder.StrokeDashArray = null;

                if (value != null) dashCollection = new DoubleCollection(value);
                else dashCollection = null;

                attr.DashArray = value;
            }
        }

        /// <summary>
        /// Stored on their own; nothing here rebuilds DashArray from them.
        /// </summary>
        public double DashLength { get; set; }
        public double DashSpacing { get; set; }

        #endregion

        #region Constructor
        public CardBackground(CardObject card)
        {
            this.Card = card;
            Solid_Color = Colors.White;
            GradientType = GradientType.None;
            attr = new BorderAttributes();
            // Every default gradient colour uses alpha 76, about 30 percent opacity (76/255). The
            // linear brush runs from (0,0) to (1,1), and the radial one is centred with its middle
            // stop at 0.5, matching the Linear_ and Radial_ values set below.
            LinearGradientTemp = new LinearGradientBrush { EndPoint = new System.Windows.Point(1, 1), GradientStops = { new GradientStop(Color.FromArgb(76, 128, 255, 255), 0),new GradientStop(Color.FromArgb(76, 0, 0, 255), 1) } };
            Linear_StartPoint = new System.Windows.Point(0, 0);
            Linear_EndPoint = new System.Windows.Point(1, 1);
            Linear_Color1 = Color.FromArgb(76, 128, 255, 255);
            Linear_Color2 = Color.FromArgb(76, 0, 0, 255);
            RadialGradientTemp = new RadialGradientBrush { Center = new System.Windows.Point(0.5, 0.5), GradientStops = { new GradientStop(Color.FromArgb(76, 128, 255, 255), 0), new GradientStop(Color.FromArgb(76, 0, 128, 255), 0.5), new GradientStop(Color.FromArgb(76, 0, 0, 255), 1) } };
            Radial_GradientOrigin = new System.Windows.Point(0.5, 0.5);
            Radial_Center = new System.Windows.Point(0.5, 0.5);
            Radial_Offset = 0.5;
            Radial_Color1 = Color.FromArgb(76, 128, 255, 255);
            Radial_Color2 = Color.FromArgb(76, 0, 128, 255);
            Radial_Color3 = Color.FromArgb(76, 0, 0, 255);
            // EnableDashes is set false before DashArray, so the DashArray setter clears
            // StrokeDashArray and only caches the 4, 4 pattern; DashLength and DashSpacing repeat
            // those values.
            SolidColorTemp = new SolidColorBrush(Colors.White); Solid_Color = Colors.White; ShowBorder = true; BorderOpacity = 100; BorderColor = Colors.Black; BorderThickness = 1; EnableDashes = false; DashArray = new double[] { 4, 4 }; DashLength = 4; DashSpacing = 4;

        }

        #endregion
    }
}
