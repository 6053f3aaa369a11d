/*
 * A text item on a card keeps its settings in a TextAttributes value and, as each one is set,
 * copies it onto a WPF TextBlock, a DropShadowEffect or the inherited skew transform. Setters that
 * change the text's size call SetNewSize, which measures the string with FormattedText and resizes
 * the host element and its dashed border to fit. The initialization flag stops that measuring
 * while the constructor assigns defaults, and a single SetNewSize call at the end sizes the item.
 * SetCopy pushes every setting onto another TextElement and registers it with the same card lists
 * and group. TextAttributes is a plain holder for the raw values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;

namespace EasyCreateCard4
{
    public class TextElement : DrawableObject
    {
        /// <summary>
        /// The setters assign members of this struct in place, which works only because it is a
        /// field; as a property, those member assignments would not compile.
        /// </summary>
        TextAttributes attr;
        
        /// <summary>
        /// Added to Element before the text block, so it is drawn beneath the text; SetNewSize
        /// gives it the same size as Element.
        /// </summary>
        public Rectangle ElementBorder { get; private set; }
        /// <summary>
        /// Created once and kept while shadows are off, so the Shadow setters always have an effect
        /// object to update and their values survive turning EnableShadows off and on.
        /// </summary>
        DropShadowEffect shadow;
        TextBlock textBlock;
        /// <summary>
        /// While true, SetNewSize does nothing, so the defaults assigned in the constructor do not
        /// each trigger a measurement before all font values exist.
        /// </summary>
        public bool initialization;
        public string Content
        {
            get { return attr.Content; }
            set
            {
                attr.Content = value;
                textBlock.Text = Content;
                SetNewSize();
            }
        }
        public FontFamily FontFamily
        {
            get { return attr.FontFamily; }
            set
            {
                attr.FontFamily = value;
                textBlock.FontFamily = FontFamily;
                SetNewSize();
            }
        }
        /// <summary>
        /// A stored name only: setting it does not change FontFamily, which is why SetCopy copies
        /// both.
        /// </summary>
        public string FamilyName { get; set; }
        public double FontSize
        {
            get { return attr.FontSize; }
            set
            {
                attr.FontSize = value;
                textBlock.FontSize = FontSize;
                SetNewSize();
            }
        }
        public Color TextColor
        {
            get { return attr.TextColor; }
            set
            {
                attr.TextColor = value;
                textBlock.Foreground = new SolidColorBrush(TextColor);
            }
        }
        /// <summary>
        /// Stored on a 0 to 100 scale and divided by 100 for WPF, so 50 becomes an opacity of 0.5;
        /// opacity does not affect size, so no resize runs.
        /// </summary>
        public double TextOpacity
        {
            get { return attr.TextOpacity; }
            set
            {
                attr.TextOpacity = value;
                textBlock.Opacity = TextOpacity / 100;
            }
        }
        public FontStyle FontStyle
        {
            get { return attr.FontStyle; }
            set
            {
                attr.FontStyle = value;
                textBlock.FontStyle = FontStyle;
                SetNewSize();
            }
        }
        public FontWeight FontWeight
        {
            get { return attr.FontWeight; }
            set
            {
                attr.FontWeight = value;
                textBlock.FontWeight = FontWeight;
                SetNewSize();
            }
        }
        /// <summary>
        /// A stored number with no link to FontWeight here; the constructor pairs 2 with
        /// FontWeights.Regular, and SetCopy copies it separately.
        /// </summary>
        public int FontWeightIndex
        {
            get;
            set;
        }
        public FontStretch FontStretch
        {
            get { return attr.FontStretch; }
            set
            {
                attr.FontStretch = value;
                textBlock.FontStretch = FontStretch;
                SetNewSize();
            }
        }
        public bool EnableShadows
        {
            get { return attr.EnableShadows; }
            set
            {
                attr.EnableShadows = value;
                SetShadowEffect();
            }
        }
        public Color ShadowColor
        {
            get { return attr.ShadowColor; }
            set
            {
                attr.ShadowColor = value;
                shadow.Color = ShadowColor;
            }
        }
        /// <summary>
        /// The stored angle is kept as given, but the effect receives it plus 90, so the default of
        /// 235 gives the effect a Direction of 325.
        /// </summary>
        public double ShadowDirection
        {
            get { return attr.ShadowDirection; }
            set
            {
                attr.ShadowDirection = value;
                shadow.Direction = ShadowDirection + 90;
            }
        }
        public double ShadowDepth
        {
            get { return attr.ShadowDepth; }
            set
            {
                attr.ShadowDepth = value;
                shadow.ShadowDepth = ShadowDepth;
            }
        }
        /// <summary>
        /// Also on a 0 to 100 scale, so the default of 50 gives the effect an opacity of 0.5.
        /// </summary>
        public double ShadowOpacity
        {
            get { return attr.ShadowOpacity; }
            set
            {
                attr.ShadowOpacity = value;
                shadow.Opacity = ShadowOpacity / 100;
            }
        }
        public double ShadowBlur
        {
            get { return attr.ShadowBlur; }
            set
            {
                attr.ShadowBlur = value;
                shadow.BlurRadius = ShadowBlur;
            }
        }
        /// <summary>
        /// Tilt is not passed to SetNewSize, so the layout box keeps the size of the unskewed text.
        /// </summary>
        public double TiltX
        {
            get { return attr.TiltX; }
            set
            {
                attr.TiltX = value;
                tr_skew.AngleX = TiltX;
            }
        }
        public double TiltY
        {
            get { return attr.TiltY; }
            set
            {
                attr.TiltY = value;
                tr_skew.AngleY = TiltY;
            }
        }
        /// <summary>
        /// Setting this replaces FontStyle: true gives Italic and false gives Normal, so any other
        /// style set earlier is lost whenever IsItalic is assigned.
        /// </summary>
        public bool IsItalic
        {
            get { return attr.IsItalic; }
            set
            {
                attr.IsItalic = value;
                SetItalic();
            }
        }
        /// <summary>
        /// Each decoration flag adds or removes the first entry of WPF's predefined collection for
        /// that line type, and several flags can be on at once.
        /// </summary>
        public bool IsUnderline
        {
            get { return attr.IsUnderline; }
            set
            {
                attr.IsUnderline = value;
                if (value) AddDecoration(TextDecorations.Underline[0]);
                else RemoveDecoration(TextDecorations.Underline[0]);
            }
        }
        public bool IsOverline
        {
            get { return attr.IsOverline; }
            set
            {
                attr.IsOverline = value;
                if (value) AddDecoration(TextDecorations.OverLine[0]);
                else RemoveDecoration(TextDecorations.OverLine[0]);
            }
        }
        public bool IsBaseline
        {
            get { return attr.IsBaseline; }
            set
            {
                attr.IsBaseline = value;
                if (value) AddDecoration(TextDecorations.Baseline[0]);
                else RemoveDecoration(TextDecorations.Baseline[0]);
            }
        }
        public bool IsStrikethrough
        {
            get { return attr.IsStrikethrough; }
            set
            {
                attr.IsStrikethrough = value;
                if (value) AddDecoration(TextDecorations.Strikethrough[0]);
                else RemoveDecoration(TextDecorations.Strikethrough[0]);
            }
        }
        /// <summary>
        /// The constructor assigns this collection to the text block's TextDecorations; afterwards
        /// only AddDecoration and RemoveDecoration change it, and nothing reassigns it.
        /// </summary>
        public TextDecorationCollection decorationGroup;
        internal Color SavedTextColor { get; set; }
        
        /// <summary>
        /// Order matters here: the border and text block are added, defaults are assigned with
        /// initialization set, the item is registered in card.Texts and made current, and only then
        /// is the flag cleared and the box sized once.
        /// </summary>
        public TextElement(CardObject card)
            : base(card)
        {
            attr = new TextAttributes();
            initialization = true;
            ElementBorder = new Rectangle();
            ElementBorder.VerticalAlignment = VerticalAlignment.Top;
            ElementBorder.HorizontalAlignment = HorizontalAlignment.Left;
            Element.Children.Add(ElementBorder);
            shadow = new DropShadowEffect();
            textBlock = new TextBlock();
            textBlock.Text = Content;
            textBlock.VerticalAlignment = VerticalAlignment.Stretch;
            textBlock.HorizontalAlignment = HorizontalAlignment.Stretch;
            decorationGroup = new TextDecorationCollection();
            textBlock.TextDecorations = decorationGroup;
            Element.Children.Add(textBlock);
            // The default text is entry 16 of the main window's current language table, assigned
            // through the Content setter so the text block shows it too.
            Content = card.MainWindow.CurrentLanguage[16];
            // Segoe UI is used when the system lists it; otherwise the font falls back to Arial.
            if (Fonts.SystemFontFamilies.Contains(new FontFamily("Segoe UI")))
            {
                FamilyName = "Segoe UI";
            }
            else
            {
                FamilyName = "Arial";
            }
            FontFamily = new FontFamily(FamilyName);
            FontSize = 24;
            TextColor = Colors.Black;
            TextOpacity = 100;
            FontStyle = FontStyles.Normal;
            FontWeight = FontWeights.Regular;
            FontStretch = System.Windows.FontStretches.Normal;
            EnableShadows = false;
            ShadowColor = Colors.Black;
            ShadowDepth = 4;
            ShadowDirection = 235;
            ShadowOpacity = 50;
            ShadowBlur = 7;
            TiltX = 0;
            TiltY = 0;
            IsItalic = false;
            FontWeightIndex = 2;
            // The border is drawn as a half-transparent black dashed line, 1 unit thick, with
            // 4-unit dashes and gaps.
            ElementBorder.StrokeDashArray = new DoubleCollection(new double[] { 4, 4 });
            ElementBorder.StrokeThickness = 1;
            ElementBorder.Stroke = new SolidColorBrush(Colors.Black);
            ElementBorder.Opacity = 0.5;
            // The 5-unit left padding fits inside the 10 units that SetNewSize adds to the
            // measured width.
            textBlock.Padding = new Thickness(5, 0, 0, 0);
            card.Texts.Add(this);
            Card.CurrentElement = this;
            initialization = false;
            SetNewSize();
        }

        /// <summary>
        /// Builds a Typeface from the current family, style, weight and stretch, measures Content
        /// at FontSize left to right in the current culture, and adds padding: text measuring 100
        /// by 32 gives an element and border of 110 by 36. It then calls the base resize.
        /// </summary>
        protected override void SetNewSize()
        {
            if (!initialization)
            {
                Typeface typo = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
                FormattedText fm = new FormattedText(Content, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typo, FontSize, new SolidColorBrush(TextColor));
                Element.Width = fm.Width + 10;
                Element.Height = (fm.Height + 4);
                ElementBorder.Width = Element.Width;
                ElementBorder.Height = Element.Height;
                Element.Width = ElementBorder.Width;
                Element.Height = ElementBorder.Height;
                base.SetNewSize();
            }
        }
        
        /// <summary>
        /// Only attaches or detaches the shared shadow object; its colour, depth and other values
        /// stay as set.
        /// </summary>
        void SetShadowEffect()
        {
            if (EnableShadows)
                textBlock.Effect = shadow;
            else
                textBlock.Effect = null;
        }
        /// <summary>
        /// FontStyle's setter already resizes, so this call measures the text a second time.
        /// </summary>
        void SetItalic()
        {
            if (IsItalic)
            {
                FontStyle = FontStyles.Italic;
            }
            else
            {
                FontStyle = FontStyles.Normal;
            }
            SetNewSize();
        }

        /// <summary>
        /// Takes the item out of the card's text list before the base class deletes it.
        /// </summary>
        public override void Delete()
        {
            Card.Texts.Remove(this);
            base.Delete();
        }

        /// <summary>
        /// The Contains check keeps each decoration at most once, so setting a flag to true twice
        /// still draws one line.
        /// </summary>
        public void AddDecoration(TextDecoration decoration)
        {
            if (!decorationGroup.Contains(decoration))
                decorationGroup.Add(decoration);
        }
        public void RemoveDecoration(TextDecoration decoration)
        {
            // Removing a decoration that is not in the collection leaves it unchanged.
            decorationGroup.Remove(decoration);
        }
        
        /// <summary>
        /// Copies onto the given element through its public setters, so each font setter makes the
        /// copy re-measure itself. IsItalic is copied after the font values and sets the copy's
        /// FontStyle. The copy is added to this item's card back and front lists when flagged, and
        /// to the same group when there is one.
        /// </summary>
        public void SetCopy(TextElement element)
        {
            element.EnableShadows = EnableShadows;
            element.FontSize = FontSize;
            element.FontFamily = FontFamily;
            element.FamilyName = FamilyName;
            element.ShadowBlur = ShadowBlur;
            element.ShadowColor = ShadowColor;
            element.ShadowDepth = ShadowDepth;
            element.ShadowDirection = ShadowDirection;
            element.ShadowOpacity = ShadowOpacity;
            element.Content = Content;
            element.TextColor = TextColor;
            element.TextOpacity = TextOpacity;
            element.Rotation = Rotation;
            element.TiltX = TiltX;
            element.TiltY = TiltY;
            element.IsItalic = IsItalic;
            element.FontWeight = FontWeight;
            element.FontWeightIndex = FontWeightIndex;
            element.FontStretch = FontStretch;
            element.GroupParent = GroupParent;
            element.AlwaysToBack = AlwaysToBack;
            element.AlwaysToFront = AlwaysToFront;
            if (AlwaysToBack)
                Card.BackObjects.Add(element);
            if (AlwaysToFront)
                Card.FrontObjects.Add(element);
            element.IsBaseline = IsBaseline;
            element.IsOverline = IsOverline;
            element.IsUnderline = IsUnderline;
            element.IsStrikethrough = IsStrikethrough;
            if (GroupParent != null)
                GroupParent.AddElement(element);
        }
    }
    /// <summary>
    /// A mutable value holder with no logic; its members stay zero, null or false until
    /// TextElement's constructor assigns them through the setters.
    /// </summary>
    public struct TextAttributes
    {
        public string Content { get; set; }
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; }
        public Color TextColor { get; set; }
        public double TextOpacity { get; set; }
        public FontStyle FontStyle { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStretch FontStretch { get; set; }
        public bool EnableShadows { get; set; }
        public Color ShadowColor { get; set; }
        public double ShadowDirection { get; set; }
        public double ShadowDepth { get; set; }
        public double ShadowOpacity { get; set; }
        public double ShadowBlur { get; set; }
        public double TiltX { get; set; }
        public double TiltY { get; set; }
        public bool IsItalic { get; set; }
        public bool IsUnderline { get; set; }
        public bool IsOverline { get; set; }
        public bool IsBaseline { get; set; }
        public bool IsStrikethrough { get; set; }
    }
}
