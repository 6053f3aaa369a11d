/*
 * Wraps a bitmap as a card element: a clipped container holds a WPF Image filled with the bitmap
 * and a Rectangle border drawn over it. Each setting property writes its value into a
 * PictureAttributes struct and pushes the matching change onto the Image or Rectangle, and the
 * getters read the struct back. Sizing goes through SetNewSize, which keeps image, border and
 * container the same size before handing over to the base class. ConserveDimensions rescales by
 * the bitmap's DPI against the card's DPI, and SetCopy carries every setting onto another element
 * and registers it in the same card lists and group.
 */
using System;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Effects;

namespace EasyCreateCard4
{
    public class PictureElement : DrawableObject
    {
        /// <summary>
        /// Backing values for the setting properties; as a struct field it is changed in place by
        /// each setter, and the getters read it rather than the WPF controls.
        /// </summary>
        private PictureAttributes attr;
        /// <summary>
        /// Pattern cached by the DashArray setter so that EnableDashes can put it back on the
        /// border; null when DashArray was set to null.
        /// </summary>
        private DoubleCollection dashCollection;

        public Image ElementImage { get; set; }
        public Rectangle ElementBorder { get; set; }
        public BitmapSource Image { get; set; }
        /// <summary>
        /// The setter puts the effect on the image straight away, whatever EnableEffect holds;
        /// EnableEffect then decides whether it stays.
        /// </summary>
        public Effect BitmapEffect
        {
            get { return attr.PictureEffect; }
            set { attr.PictureEffect = value; ElementImage.Effect = value; }
        }
        public bool EnableEffect
        {
            get { return attr.EnableEffect; }
            set { attr.EnableEffect = value; SetEffect(value); }
        }
        public int EffectIndex { get; set; }
        /// <summary>
        /// Stored as a percentage, while WPF opacity runs from 0 to 1, so 100 becomes 1.0 and 50
        /// becomes 0.5 on the image; BorderOpacity works the same way.
        /// </summary>
        public double Opacity
        {
            get { return attr.Opacity; }
            set { attr.Opacity = value; ElementImage.Opacity = value / 100; }
        }
        public bool ShowBorder
        {
            get { return attr.ShowBorder; }
            set
            {
                if (value)
                    ElementBorder.Visibility = Visibility.Visible;
                else
                    ElementBorder.Visibility = Visibility.Hidden;
                attr.ShowBorder = value;
            }
        }
        public Color BorderColor
        {
            get { return attr.BorderColor; }
            set { attr.BorderColor = value; ElementBorder.Stroke = new SolidColorBrush(value); }
        }
        public double BorderThickness
        {
            get { return attr.BorderThickness; }
            set { attr.BorderThickness = value; ElementBorder.StrokeThickness = value; }
        }
        public double BorderOpacity
        {
            get { return attr.BorderOpacity; }
            set { attr.BorderOpacity = value; ElementBorder.Opacity = value / 100; }
        }
        /// <summary>
        /// Switching on reuses dashCollection, so a pattern appears only if DashArray was set
        /// before; switching off gives a solid line.
        /// </summary>
        public bool EnableDashes
        {
            get { return attr.EnableDashes; }
            set
            {
                attr.EnableDashes = value;
                if (attr.EnableDashes)
                    ElementBorder.StrokeDashArray = dashCollection;
                else
                    ElementBorder.StrokeDashArray = null;
            }
        }
        /// <summary>
        /// The pattern reaches the border only while dashes are enabled, but is always cached for a
        /// later EnableDashes = true. In WPF the values are multiples of the stroke thickness, so
        /// {4,4} is a dash and a gap of four thicknesses each.
        /// </summary>
        public Double[] DashArray
        {
            get { return attr.DashArray; }
            set 
            {
                if (attr.EnableDashes)
                    ElementBorder.StrokeDashArray = new DoubleCollection(value);
                else
                    ElementBorder.StrokeDashArray = null;

                if (value == null)
                {
                    dashCollection = null;
                }
                else
                {
                    dashCollection = new DoubleCollection(value);
                }
                attr.DashArray = value;
            }
        }
        /// <summary>
        /// Switching on multiplies OriginalSize (from the bitmap) and the current element size by
        /// 0.3937 × 2 × (bitmap DPI / Card.DPI); switching off divides the current size by the same
        /// factor and resets OriginalSize to the bitmap size. With both DPIs at 96, a 200-wide
        /// element becomes 157.48 and returns to 200. The factor is applied on every set, not only
        /// on a change.
        /// </summary>
        public bool ConserveDimensions
        {
            get { return attr.ConservePhysicalDimensions; }
            set 
            {
                if (value)
                {
                    OriginalSize = new Point(Image.Width * 0.3937 * 2 * (Image.DpiX / Card.DPI), Image.Height * 0.3937 * 2 * (Image.DpiY / Card.DPI));
                    SetNewSize(new Point(Element.Width * 0.3937 * 2 * (Image.DpiX / Card.DPI), Element.Height * 0.3937 * 2 * (Image.DpiY / Card.DPI)));
                }
                else
                {
                    this.OriginalSize = new Point(this.Image.Width, Image.Height);
                    this.SetNewSize(new Point(Element.Width / 0.3937 / 2 / (Image.DpiX / Card.DPI), Element.Height / 0.3937 / 2 / (Image.DpiY / Card.DPI)));
                }
                attr.ConservePhysicalDimensions = value;
            }
        }
        public string BackgroundImageExtension { get; set; }
        public Point OriginalSize { get; private set; }
        public double DashLength { get; set; }
        public double DashSpacing { get; set; }
        internal string EffectName { get; set; }
        internal ImageSource SmallEffectIcon { get; set; }
        /// <summary>
        /// Création d'une nouvelle image
        /// </summary>
        /// <param name="card">La carte sur laquelle travailler</param>
        /// <param name="image">L'image</param>
        public PictureElement(CardObject card, BitmapSource image)
            :base(card)
        {
            attr = new PictureAttributes();

            #region Create Element
            // The image and border controls are created before any setting property is assigned,
            // because each setter writes through to one of them.
            Image = image;
            ElementImage = new Image();
            ElementImage.VerticalAlignment = VerticalAlignment.Top;
            ElementImage.HorizontalAlignment = HorizontalAlignment.Left;
            ElementImage.Source = this.Image;
            ElementImage.Stretch = Stretch.Fill;

            ElementBorder = new Rectangle();
            ElementBorder.VerticalAlignment = VerticalAlignment.Top;
            ElementBorder.HorizontalAlignment = HorizontalAlignment.Left;
            this.BorderOpacity = 100;
            this.BorderColor = Colors.Black;
            this.BorderThickness = 0.5;
            // Dashes are still off in the attributes here, so the border stays solid and only
            // dashCollection receives {4,4}.
            this.DashArray = new Double[] { 4, 4 };
            this.DashLength = 4;
            this.DashSpacing = 4;
            this.ShowBorder = false;
            this.EnableDashes = false;
            this.Opacity = 100;

            this.EffectName = card.MainWindow.CurrentLanguage[57];
            this.SmallEffectIcon = new BitmapImage(Utils.GetUriPath("images/none.png"));

            // The border is added after the image so it draws on top; ClipToBounds hides anything
            // outside the container.
            this.Element.ClipToBounds = true;
            this.Element.Children.Add(ElementImage);
            this.Element.Children.Add(ElementBorder);

            card.Pictures.Add(this);

            // The first sizing uses the bitmap's own size, and ConserveDimensions = true then
            // rescales it, so a new picture starts at the DPI-scaled size.
            this.OriginalSize = new Point(Image.Width, Image.Height);
            this.SetNewSize(OriginalSize.X, OriginalSize.Y);

            this.ConserveDimensions = true;

            Card.CurrentElement = this;
            #endregion
        }
        /// <summary>
        /// Appliquer les nouvelles dimensions spécifiées
        /// </summary>
        /// <param name="size">Les dimensions</param>
        public void SetNewSize(Point size)
        {
            SetNewSize(size.X, size.Y);
        }
        /// <summary>
        /// Clamps each side to at least 10 for the image, then makes border and container match,
        /// while the size field keeps the unclamped request: (5, 200) gives a 10 × 200 image and
        /// stores (5, 200).
        /// </summary>
        protected override void SetNewSize(double width, double height)
        {
            //Taille de l'image
            if (width > 10)
                ElementImage.Width = width;
            else
                ElementImage.Width = 10;
            if (height > 10)
                ElementImage.Height = height;
            else
                ElementImage.Height = 10;
            //Taille de la bordure
            ElementBorder.Width = ElementImage.Width;
            ElementBorder.Height = ElementImage.Height;
            //Taille de l'élément
            this.Element.Width = ElementImage.Width;
            this.Element.Height = ElementImage.Height;

            size = new Point(width, height);
            base.SetNewSize();
        }
        public override void Delete()
        {
            Card.Pictures.Remove(this);
            base.Delete();
        }
        /// <summary>
        /// Only the image's effect is cleared; the effect stays in the attributes and can be shown
        /// again.
        /// </summary>
        private void SetEffect(bool state)
        {
            if (state)
                ElementImage.Effect = BitmapEffect;
            else
                ElementImage.Effect = null;
        }
        /// <summary>
        /// BitmapEffect is copied before EnableEffect because its setter always puts the effect on
        /// the image, and EnableEffect then removes it if disabled; DashArray precedes EnableDashes
        /// so the cached pattern exists. The copy joins the same front or back list and group, and
        /// is sized last from this element's unclamped size.
        /// </summary>
        public void SetCopy(PictureElement element)
        {
            element.BorderColor = this.BorderColor;
            element.BorderOpacity = this.BorderOpacity;
            element.BorderThickness = this.BorderThickness;
            element.DashArray = this.DashArray;
            element.DashLength = this.DashLength;
            element.DashSpacing = this.DashSpacing;
            element.EffectName = this.EffectName;
            element.EnableDashes = this.EnableDashes;
            element.Opacity = this.Opacity;
            element.Image = this.Image;
            element.BitmapEffect = this.BitmapEffect;
            element.EnableEffect = this.EnableEffect;
            element.EffectIndex = this.EffectIndex;
            element.Rotation = this.Rotation;
            element.ShowBorder = this.ShowBorder;
            element.SmallEffectIcon = this.SmallEffectIcon;
            element.OriginalSize = this.OriginalSize;
            element.BackgroundImageExtension = this.BackgroundImageExtension;
            element.HorizontalSymmetry = this.HorizontalSymmetry;
            element.VerticalSymmetry = this.VerticalSymmetry;
            element.GroupParent = this.GroupParent;
            element.AlwaysToBack = this.AlwaysToBack;
            element.AlwaysToFront = this.AlwaysToFront;
            if (this.AlwaysToBack)
                Card.BackObjects.Add(element);
            if (this.AlwaysToFront)
                Card.FrontObjects.Add(element);

            if (this.GroupParent != null)
                GroupParent.AddElement(element);

            element.SetNewSize(this.size);
        }
    }
    /// <summary>
    /// Les attributs supplémentaires d'un PictureElement
    /// </summary>
    public struct PictureAttributes
    {
        public Effect PictureEffect { get; set; }
        public bool EnableEffect { get; set; }
        /// <summary>
        /// Opacity and BorderOpacity hold percentages from 0 to 100.
        /// </summary>
        public double Opacity { get; set; }
        public bool ShowBorder { get; set; }
        public Color BorderColor { get; set; }
        public double BorderThickness { get; set; }
        public double BorderOpacity { get; set; }
        public bool EnableDashes { get; set; }
        public double[] DashArray { get; set; }
        public bool ConservePhysicalDimensions { get; set; }
    }
}
