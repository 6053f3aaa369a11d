/*
 * Converts the card shown in the main window into plain arrays that XmlSerializer can write, and
 * rebuilds the card from those arrays after they are read back. UpdateElements walks the card's
 * object list once. It copies each text, picture, shape or group into the array for its kind and
 * records that kind in Types at the object's position, then captures background, grid and print
 * settings in Card. LoadElements reverses this: it reads Types in order, takes the next entry from
 * the matching array and creates the element on the card, then links children to their groups and
 * restores the background. Images travel as Base64 text encoded as PNG or JPEG, and MainWindow
 * must be set before either method runs.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Media.Effects;

namespace EasyCreateCard4
{
    /// <summary>
    /// Serialized container for one card. The public fields are what XmlSerializer writes. The two
    /// XmlIgnore properties only carry the window and serializer, and they have to be assigned
    /// after construction or deserialization.
    /// </summary>
    public class CardSerializationElements
    {
        /// <summary>
        /// One entry per text element, in the order the texts appear in the card's object list.
        /// LoadElements consumes them in that same order.
        /// </summary>
        public SavingTextObject[] Texts;
        public SavingPictureObject[] Pictures;
        /// <summary>
        /// Because of XmlElement, Shapes is written as repeated sibling elements with no wrapping
        /// element, while Texts, Pictures and Groups get the default wrapping array element. If no
        /// such elements are read back, the field stays null.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public SavingShapeObject[] Shapes;
        public SavingGroupObject[] Groups;
        /// <summary>
        /// Kind of each object, indexed like the card's object list. It is the only record of how
        /// the per-kind arrays interleave, so load order depends on it entirely. Like Shapes, it is
        /// written unwrapped, which is why LoadElements substitutes an empty array when it is null.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public SavingType[] Types;
        /// <summary>
        /// Card-level settings: background colour, gradient and image, border, DPI, grid and print
        /// layout.
        /// </summary>
        public SavingCard Card;

        /// <summary>
        /// Excluded from XML. Both methods read and write the card through this reference, so it
        /// must be set before either is called.
        /// </summary>
        [XmlIgnore]
        public MainWindow MainWindow { get; set; }

        [XmlIgnore]
        public CardSerialization Serializer { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the instance when
        /// reading.
        /// </summary>
        public CardSerializationElements()
        {
        }

        /// <summary>
        /// Snapshots the current card into the serializable fields, replacing any earlier arrays.
        /// The card's object list must hold exactly the elements counted in its Texts, Pictures,
        /// Shapes and Groups collections, each of one of those four kinds. Types is sized as their
        /// sum and indexed by object position, so the two counts have to agree.
        /// </summary>
        public void UpdateElements()
        {
            Texts = new SavingTextObject[MainWindow.Card.Texts.Count];
            Pictures = new SavingPictureObject[MainWindow.Card.Pictures.Count];
            Shapes = new SavingShapeObject[MainWindow.Card.Shapes.Count];
            Groups = new SavingGroupObject[MainWindow.Card.Groups.Count];
            // Example: 2 texts, 1 picture, 0 shapes and 1 group give Types a length of 4, one slot
            // per object in Card.Objects.
            Types = new SavingType[Texts.Length + Pictures.Length + Shapes.Length + Groups.Length];
            // Separate write cursors for each kind. Each one advances only when an object of its
            // kind is met, so Texts[k] is the k-th text in object-list order.
            int textIndex = 0;
            int pictureIndex = 0;
            int shapeIndex = 0;
            int groupIndex = 0;

            // Objects of any other kind match no branch and leave their Types slot null.
            for (int i = 0; i < MainWindow.Card.Objects.Count; i++)
            {
                if (MainWindow.Card.Objects[i] is TextElement)
                {
                    Texts[textIndex] = new SavingTextObject();
                    TextElement temp = MainWindow.Card.Objects[i] as TextElement;
                    Texts[textIndex].Content = temp.Content;
                    Texts[textIndex].FamilyName = temp.FamilyName;
                    Texts[textIndex].FontSize = temp.FontSize;
                    Texts[textIndex].TextColor = temp.TextColor;
                    Texts[textIndex].TextOpacity = temp.TextOpacity;
                    Texts[textIndex].FontStyle = temp.FontStyle;
                    Texts[textIndex].FontWeightIndex = temp.FontWeightIndex;
                    Texts[textIndex].FontStretch = temp.FontStretch;
                    Texts[textIndex].EnableShadows = temp.EnableShadows;
                    Texts[textIndex].ShadowColor = temp.ShadowColor;
                    Texts[textIndex].ShadowDirection = temp.ShadowDirection;
                    Texts[textIndex].ShadowDepth = temp.ShadowDepth;
                    Texts[textIndex].ShadowOpacity = temp.ShadowOpacity;
                    Texts[textIndex].ShadowBlur = temp.ShadowBlur;
                    Texts[textIndex].TiltX = temp.TiltX;
                    Texts[textIndex].TiltY = temp.TiltY;
                    Texts[textIndex].IsItalic = temp.IsItalic;
                    Texts[textIndex].IsBaseline = temp.IsBaseline;
                    Texts[textIndex].IsUnderline = temp.IsUnderline;
                    Texts[textIndex].IsOverline = temp.IsOverline;
                    Texts[textIndex].IsStrikethrough = temp.IsStrikethrough;
                    Texts[textIndex].GroupParentIndex = temp.GroupParentIndex;
                    Texts[textIndex].AlwaysToBack = temp.AlwaysToBack;
                    Texts[textIndex].AlwaysToFront = temp.AlwaysToFront;
                    // The live element names its symmetry flags HorizontalSymmetry and
                    // VerticalSymmetry. The saving objects shorten them to HSymmetry and
                    // VSymmetry, in every branch.
                    Texts[textIndex].HSymmetry = temp.HorizontalSymmetry;
                    Texts[textIndex].VSymmetry = temp.VerticalSymmetry;
                    Texts[textIndex].Rotation = temp.Rotation;
                    Texts[textIndex].Location = temp.Location;
                    // Types[i] uses the object-list index i, not textIndex, so the kind sequence
                    // keeps the original stacking order across all four kinds.
                    Types[i] = new SavingType() { Type = SavingType.ElementType.Text };
                    textIndex++;
                }
                else if (MainWindow.Card.Objects[i] is PictureElement)
                {
                    Pictures[pictureIndex] = new SavingPictureObject();
                    PictureElement temp = MainWindow.Card.Objects[i] as PictureElement;
                    // DataSize and Width/Height all come from GetSize. On load, the picture is
                    // resized from DataSize.
                    Pictures[pictureIndex].DataSize = temp.GetSize();
                    Pictures[pictureIndex].EffectName = temp.EffectName;
                    Pictures[pictureIndex].EffectIndex = temp.EffectIndex;
                    Pictures[pictureIndex].EnableEffect = temp.EnableEffect;
                    Pictures[pictureIndex].Opacity = temp.Opacity;
                    Pictures[pictureIndex].ShowBorder = temp.ShowBorder;
                    Pictures[pictureIndex].BorderColor = temp.BorderColor;
                    Pictures[pictureIndex].BorderThickness = temp.BorderThickness;
                    Pictures[pictureIndex].BorderOpacity = temp.BorderOpacity;
                    Pictures[pictureIndex].EnableDashes = temp.EnableDashes;
                    Pictures[pictureIndex].DashArray = temp.DashArray;
                    Pictures[pictureIndex].ConservePhysicalDimensions = temp.ConserveDimensions;
                    Pictures[pictureIndex].BackgroundImageExtension = temp.BackgroundImageExtension;
                    // The image is encoded with the picture's own extension, so PNG sources stay
                    // PNG and every other extension becomes JPEG.
                    Pictures[pictureIndex].Image = ConvertFromPictureToString(temp.Image, temp.BackgroundImageExtension);
                    Pictures[pictureIndex].GroupParentIndex = temp.GroupParentIndex;
                    Pictures[pictureIndex].Width = temp.GetSize().X;
                    Pictures[pictureIndex].Height = temp.GetSize().Y;
                    Pictures[pictureIndex].AlwaysToBack = temp.AlwaysToBack;
                    Pictures[pictureIndex].AlwaysToFront = temp.AlwaysToFront;
                    Pictures[pictureIndex].HSymmetry = temp.HorizontalSymmetry;
                    Pictures[pictureIndex].VSymmetry = temp.VerticalSymmetry;
                    Pictures[pictureIndex].Rotation = temp.Rotation;
                    Pictures[pictureIndex].Location = temp.Location;
                    Types[i] = new SavingType() { Type = SavingType.ElementType.Picture };
                    pictureIndex++;
                }
                else if (MainWindow.Card.Objects[i] is ShapeElement)
                {
                    Shapes[shapeIndex] = new SavingShapeObject();
                    ShapeElement temp = MainWindow.Card.Objects[i] as ShapeElement;
                    Shapes[shapeIndex].IsMonochrome = temp.IsMonochrome;
                    Shapes[shapeIndex].ShapeOpacity = temp.ShapeOpacity;
                    Shapes[shapeIndex].EnableShadows = temp.EnableShadows;
                    Shapes[shapeIndex].ShadowColor = temp.ShadowColor;
                    Shapes[shapeIndex].ShadowDirection = temp.ShadowDirection;
                    Shapes[shapeIndex].ShadowDepth = temp.ShadowDepth;
                    Shapes[shapeIndex].ShadowOpacity = temp.ShadowOpacity;
                    Shapes[shapeIndex].ShadowBlur = temp.ShadowBlur;
                    Shapes[shapeIndex].DataSize = temp.DataSize;
                    Shapes[shapeIndex].ShowBorder = temp.ShowBorder;
                    Shapes[shapeIndex].BorderColor = temp.BorderColor;
                    Shapes[shapeIndex].BorderThickness = temp.BorderThickness;
                    Shapes[shapeIndex].BorderOpacity = temp.BorderOpacity;
                    Shapes[shapeIndex].EnableDashes = temp.EnableDashes;
                    Shapes[shapeIndex].DashArray = temp.DashArray;
                    // The gradient type is copied here on its own. ColorType, set below, is
                    // derived separately from the brush's actual runtime type.
                    Shapes[shapeIndex].Gradient = temp.GradientType;

                    // The shape kind is taken from the WPF shape class. A shape that is none of
                    // these four leaves Type at its default value.
                    if (temp.Shape is System.Windows.Shapes.Rectangle)
                    {
                        Shapes[shapeIndex].Type = PolygonType.Rectangle;
                    }
                    else if (temp.Shape is System.Windows.Shapes.Ellipse)
                    {
                        Shapes[shapeIndex].Type = PolygonType.Ellipse;
                    }
                    else if (temp.Shape is System.Windows.Shapes.Polygon)
                    {
                        // The points are copied into a new array, so the saved shape does not
                        // share the element's PointCollection. Point is a struct, so each entry is
                        // an independent value.
                        System.Windows.Point[] Points_temp = new System.Windows.Point[temp.Points.Count];

                        for (int j = 0; j < temp.Points.Count; j++)
                        {
                            Points_temp[j] = temp.Points[j];
                        }
                        Shapes[shapeIndex].Points = Points_temp;
                        Shapes[shapeIndex].Type = PolygonType.Polygon;
                    }
                    else if (temp.Shape is System.Windows.Shapes.Path)
                    {
                        // Path geometry is kept as its text form. LoadElements turns it back into
                        // geometry with Geometry.Parse.
                        Shapes[shapeIndex].PathData = temp.PathData;
                        Shapes[shapeIndex].Type = PolygonType.Path;
                    }

                    // Only the fields of the brush kind in use are written. For example, a
                    // LinearGradientBrush fill leaves the Solid_Color and Radial_ fields at their
                    // defaults. A brush of any other type sets no ColorType or colour fields.
                    if (temp.ShapeColor is System.Windows.Media.SolidColorBrush)
                    {
                        Shapes[shapeIndex].ColorType = FillColorType.SolidColor;
                        Shapes[shapeIndex].Solid_Color = temp.Solid_Color;
                    }
                    else if (temp.ShapeColor is System.Windows.Media.LinearGradientBrush)
                    {
                        Shapes[shapeIndex].ColorType = FillColorType.LinearGradient;
                        Shapes[shapeIndex].Linear_Color1 = temp.Linear_Color1;
                        Shapes[shapeIndex].Linear_Color2 = temp.Linear_Color2;
                        Shapes[shapeIndex].Linear_StartPoint = temp.Linear_StartPoint;
                        Shapes[shapeIndex].Linear_EndPoint = temp.Linear_EndPoint;
                    }
                    else if (temp.ShapeColor is System.Windows.Media.RadialGradientBrush)
                    {
                        Shapes[shapeIndex].ColorType = FillColorType.RadialGradient;
                        Shapes[shapeIndex].Radial_GradientOrigin = temp.Radial_GradientOrigin;
                        Shapes[shapeIndex].Radial_Center = temp.Radial_Center;
                        Shapes[shapeIndex].Radial_Offset = temp.Radial_Offset;
                        Shapes[shapeIndex].Radial_Color1 = temp.Radial_Color1;
                        Shapes[shapeIndex].Radial_Color2 = temp.Radial_Color2;
                        Shapes[shapeIndex].Radial_Color3 = temp.Radial_Color3;
                    }

                    Shapes[shapeIndex].GroupParentIndex = temp.GroupParentIndex;
                    Shapes[shapeIndex].Width = temp.GetSize().X;
                    Shapes[shapeIndex].Height = temp.GetSize().Y;
                    Shapes[shapeIndex].AlwaysToBack = temp.AlwaysToBack;
                    Shapes[shapeIndex].AlwaysToFront = temp.AlwaysToFront;
                    Shapes[shapeIndex].HSymmetry = temp.HorizontalSymmetry;
                    Shapes[shapeIndex].VSymmetry = temp.VerticalSymmetry;
                    Shapes[shapeIndex].Rotation = temp.Rotation;
                    Shapes[shapeIndex].Location = temp.Location;
                    Types[i] = new SavingType() { Type = SavingType.ElementType.Shape };
                    shapeIndex++;
                }
                else if (MainWindow.Card.Objects[i] is GroupObject)
                {
                    Groups[groupIndex] = new SavingGroupObject();
                    GroupObject temp = MainWindow.Card.Objects[i] as GroupObject;
                    Groups[groupIndex].GroupIndex = temp.GroupIndex;
                    Groups[groupIndex].GroupParentIndex = temp.GroupParentIndex;
                    Groups[groupIndex].Width = temp.GetSize().X;
                    Groups[groupIndex].Height = temp.GetSize().Y;
                    Groups[groupIndex].AlwaysToBack = temp.AlwaysToBack;
                    Groups[groupIndex].AlwaysToFront = temp.AlwaysToFront;
                    Groups[groupIndex].HSymmetry = temp.HorizontalSymmetry;
                    Groups[groupIndex].VSymmetry = temp.VerticalSymmetry;
                    Groups[groupIndex].Rotation = temp.Rotation;
                    Groups[groupIndex].Location = temp.Location;
                    Types[i] = new SavingType() { Type = SavingType.ElementType.Group };
                    groupIndex++;
                }
            }

            // Card-level state comes from three places: bgControl holds the background image and
            // its layout, Card holds size, DPI, grid and print settings, and CardBackground holds
            // fill and border.
            Card = new SavingCard();
            Card.BackgroundColor = MainWindow.bgControl.CardBackground.Solid_Color;
            Card.Size = MainWindow.Card.CardSize;
            Card.BackgroundAlign = MainWindow.bgControl.BackgroundType;
            Card.PhysicalResize = MainWindow.bgControl.PhysicalSize;
            Card.TileModeIndex = MainWindow.bgControl.TileModeIndex;
            Card.XShift = MainWindow.bgControl.HorizontalShift;
            Card.YShift = MainWindow.bgControl.VerticalShift;
            Card.BackgroundRotation = MainWindow.bgControl.BackgroundRotation;
            // This must be assigned before the single-argument ConvertFromPictureToString call
            // below, because that overload picks its encoder from Card.BackgroundImageExtension.
            Card.BackgroundImageExtension = MainWindow.bgControl.BackgroundImageExtension;
            Card.Gradient = MainWindow.CardBackground.GradientType;

            // As with shapes, only the colour fields of the active gradient type are saved, and
            // LoadElements reads back only that same set.
            if (MainWindow.CardBackground.GradientType == GradientType.None)
            {
                Card.Solid_Color = MainWindow.CardBackground.Solid_Color;
            }
            else if (MainWindow.CardBackground.GradientType == GradientType.Linear)
            {
                Card.Linear_Color1 = MainWindow.CardBackground.Linear_Color1;
                Card.Linear_Color2 = MainWindow.CardBackground.Linear_Color2;
                Card.Linear_StartPoint = MainWindow.CardBackground.Linear_StartPoint;
                Card.Linear_EndPoint = MainWindow.CardBackground.Linear_EndPoint;
            }
            else if (MainWindow.CardBackground.GradientType == GradientType.Radial)
            {
                Card.Radial_GradientOrigin = MainWindow.CardBackground.Radial_GradientOrigin;
                Card.Radial_Center = MainWindow.CardBackground.Radial_Center;
                Card.Radial_Offset = MainWindow.CardBackground.Radial_Offset;
                Card.Radial_Color1 = MainWindow.CardBackground.Radial_Color1;
                Card.Radial_Color2 = MainWindow.CardBackground.Radial_Color2;
                Card.Radial_Color3 = MainWindow.CardBackground.Radial_Color3;
            }

            Card.ShowBorder = MainWindow.CardBackground.ShowBorder;
            Card.BorderColor = MainWindow.CardBackground.BorderColor;
            Card.BorderThickness = MainWindow.CardBackground.BorderThickness;
            Card.BorderOpacity = MainWindow.CardBackground.BorderOpacity;
            Card.EnableDashes = MainWindow.CardBackground.EnableDashes;
            Card.DashArray = MainWindow.CardBackground.DashArray;
            Card.DPI = MainWindow.Card.DPI;
            Card.GridEnabled = MainWindow.Card.GridEnabled;
            Card.GridValue = MainWindow.Card.GridValue;
            Card.PrintSheetSize = MainWindow.Card.PrintSheetSize;
            Card.PrintCardMargin = MainWindow.Card.PrintCardMargin;
            Card.PrintSheetMargin = MainWindow.Card.PrintSheetMargin;
            Card.PrintRepetition = MainWindow.Card.PrintRepetition;

            // With no background image, the literal string "null" is stored. LoadElements checks
            // for this exact string to decide whether to decode an image.
            if (MainWindow.bgControl.HaveBackground)
            {
                Card.BackgroundImage = ConvertFromPictureToString(MainWindow.bgControl.BackgroundImage);
            }
            else
            {
                Card.BackgroundImage = "null";
            }
        }
        
        /// <summary>
        /// Rebuilds the card from the deserialized fields, adding elements to MainWindow.Card as it
        /// goes. It does not clear existing objects first. Each kind's array must hold at least as
        /// many entries as Types lists for that kind, and in matching order.
        /// </summary>
        public void LoadElements()
        {
            int textIndex = 0;
            int pictureIndex = 0;
            int shapeIndex = 0;
            int groupIndex = 0;
            // An absent Types element deserializes to null, so it becomes an empty array and no
            // elements are loaded.
            Types = Types ?? new SavingType[0];

            // The cursors advance per kind. Example: Types = [Text, Shape, Text] reads Texts[0],
            // Shapes[0], Texts[1], recreating the objects in their saved order.
            for (int i = 0; i < Types.Length; i++)
            {
                if (Types[i].Type == SavingType.ElementType.Text)
                {
                    TextElement temp = new TextElement(MainWindow.Card);
                    // initialization stays true while every property except Content is restored.
                    // Content is assigned only after the flag is cleared, so it is the one setting
                    // made with the flag off.
                    temp.initialization = true;
                    temp.FamilyName = Texts[textIndex].FamilyName;
                    // The FontFamily object is rebuilt from the saved family name. Only the name
                    // string is stored in the file.
                    temp.FontFamily = new FontFamily(temp.FamilyName);
                    temp.FontSize = Texts[textIndex].FontSize;
                    temp.TextColor = Texts[textIndex].TextColor;
                    temp.TextOpacity = Texts[textIndex].TextOpacity;
                    temp.FontStyle = Texts[textIndex].FontStyle;
                    temp.FontWeightIndex = Texts[textIndex].FontWeightIndex;
                    // The weight index selects from five weights: 0 UltraLight, 1 Light, 2 Normal,
                    // 3 DemiBold, 4 UltraBold. For example, index 3 yields DemiBold. An index
                    // outside 0 to 4 throws IndexOutOfRangeException.
                    temp.FontWeight = new FontWeight[] { FontWeights.UltraLight, FontWeights.Light, FontWeights.Normal, FontWeights.DemiBold, FontWeights.UltraBold }[temp.FontWeightIndex];
                    temp.FontStretch = Texts[textIndex].FontStretch;
                    temp.EnableShadows = Texts[textIndex].EnableShadows;
                    temp.ShadowColor = Texts[textIndex].ShadowColor;
                    temp.ShadowDirection = Texts[textIndex].ShadowDirection;
                    temp.ShadowDepth = Texts[textIndex].ShadowDepth;
                    temp.ShadowOpacity = Texts[textIndex].ShadowOpacity;
                    temp.ShadowBlur = Texts[textIndex].ShadowBlur;
                    temp.TiltX = Texts[textIndex].TiltX;
                    temp.TiltY = Texts[textIndex].TiltY;
                    temp.IsItalic = Texts[textIndex].IsItalic;
                    temp.IsBaseline = Texts[textIndex].IsBaseline;
                    temp.IsUnderline = Texts[textIndex].IsUnderline;
                    temp.IsOverline = Texts[textIndex].IsOverline;
                    temp.IsStrikethrough = Texts[textIndex].IsStrikethrough;
                    temp.GroupParentIndex = Texts[textIndex].GroupParentIndex;
                    temp.AlwaysToBack = Texts[textIndex].AlwaysToBack;
                    // Elements flagged as pinned to the back or front are also added to the card's
                    // BackObjects or FrontObjects lists as they are created. Every kind repeats
                    // this step.
                    if (temp.AlwaysToBack)
                    {
                        MainWindow.Card.BackObjects.Add(temp);
                    }
                    temp.AlwaysToFront = Texts[textIndex].AlwaysToFront;
                    if (temp.AlwaysToFront)
                    {
                        MainWindow.Card.FrontObjects.Add(temp);
                    }
                    temp.HorizontalSymmetry = Texts[textIndex].HSymmetry;
                    temp.VerticalSymmetry = Texts[textIndex].VSymmetry;
                    temp.Rotation = Texts[textIndex].Rotation;
                    temp.Location = Texts[textIndex].Location;
                    temp.initialization = false;
                    temp.Content = Texts[textIndex].Content;
                    // Making the new element current is the step shared by the text, shape and
                    // group branches. The picture branch does not do it.
                    MainWindow.Card.CurrentElement = temp;
                    textIndex++;
                }
                else if (Types[i].Type == SavingType.ElementType.Picture)
                {
                    // The picture is constructed straight from its decoded image. Invalid Base64
                    // in Image makes Convert.FromBase64String throw, which aborts the rest of the
                    // load.
                    PictureElement temp = new PictureElement(MainWindow.Card, ConvertFromStringToPicture(Pictures[pictureIndex].Image));
                    temp.EffectName = Pictures[pictureIndex].EffectName;
                    temp.EffectIndex = Pictures[pictureIndex].EffectIndex;
                    // The effect object and its icon are chosen from the saved EffectIndex, and
                    // EnableEffect is applied after that.
                    SetEffect(temp, Pictures[pictureIndex]);
                    temp.EnableEffect = Pictures[pictureIndex].EnableEffect;
                    temp.Opacity = Pictures[pictureIndex].Opacity;
                    temp.ShowBorder = Pictures[pictureIndex].ShowBorder;
                    temp.BorderColor = Pictures[pictureIndex].BorderColor;
                    temp.BorderThickness = Pictures[pictureIndex].BorderThickness;
                    temp.BorderOpacity = Pictures[pictureIndex].BorderOpacity;
                    temp.EnableDashes = Pictures[pictureIndex].EnableDashes;
                    temp.DashArray = Pictures[pictureIndex].DashArray;
                    // DashArray must hold at least two values. The first becomes the dash length
                    // and the second the spacing. The same rule applies to shapes and the card
                    // border.
                    temp.DashLength = temp.DashArray[0];
                    temp.DashSpacing = temp.DashArray[1];
                    temp.ConserveDimensions = Pictures[pictureIndex].ConservePhysicalDimensions;
                    temp.BackgroundImageExtension = Pictures[pictureIndex].BackgroundImageExtension;
                    temp.GroupParentIndex = Pictures[pictureIndex].GroupParentIndex;
                    temp.AlwaysToBack = Pictures[pictureIndex].AlwaysToBack;
                    if (temp.AlwaysToBack)
                    {
                        MainWindow.Card.BackObjects.Add(temp);
                    }
                    temp.AlwaysToFront = Pictures[pictureIndex].AlwaysToFront;
                    if (temp.AlwaysToFront)
                    {
                        MainWindow.Card.FrontObjects.Add(temp);
                    }
                    temp.HorizontalSymmetry = Pictures[pictureIndex].HSymmetry;
                    temp.VerticalSymmetry = Pictures[pictureIndex].VSymmetry;
                    temp.Rotation = Pictures[pictureIndex].Rotation;
                    temp.Location = Pictures[pictureIndex].Location;
                    // Size is restored last from DataSize, after location and rotation have been
                    // set.
                    temp.SetNewSize(Pictures[pictureIndex].DataSize);
                    pictureIndex++;
                }
                else if (Types[i].Type == SavingType.ElementType.Shape)
                {
                    ShapeElement temp;

                    // Rectangle and ellipse need no geometry data. Each is built from two fresh
                    // shapes of the same class, passed as the element's two shape arguments.
                    if (Shapes[shapeIndex].Type == PolygonType.Rectangle)
                    {
                        temp = new ShapeElement(MainWindow.Card, new System.Windows.Shapes.Rectangle(), new System.Windows.Shapes.Rectangle());
                    }
                    else if (Shapes[shapeIndex].Type == PolygonType.Ellipse)
                    {
                        temp = new ShapeElement(MainWindow.Card, new System.Windows.Shapes.Ellipse(), new System.Windows.Shapes.Ellipse());
                    }
                    else if (Shapes[shapeIndex].Type == PolygonType.Polygon)
                    {
                        // A polygon starts at a fixed 400 by 300 with the saved points. SetNewSize
                        // then scales it to the saved Width and Height, for example 400 by 300 to
                        // 200 by 150.
                        System.Windows.Shapes.Polygon tempPoly = new System.Windows.Shapes.Polygon();
                        tempPoly.Fill = new SolidColorBrush(Colors.White);
                        tempPoly.Width = 400;
                        tempPoly.Height = 300;
                        tempPoly.Points = new PointCollection(Shapes[shapeIndex].Points);
                        System.Windows.Shapes.Polygon temp2Poly = new System.Windows.Shapes.Polygon();
                        temp2Poly.Width = 400;
                        temp2Poly.Height = 300;
                        // The second polygon gets a cloned point collection, so the two shapes do
                        // not share one PointCollection instance.
                        temp2Poly.Points = tempPoly.Points.Clone();

                        temp = new ShapeElement(MainWindow.Card, tempPoly, temp2Poly);
                        temp.Element.Width = 400;
                        temp.Element.Height = 300;
                        temp.Points = tempPoly.Points.Clone();
                        temp.SetNewSize(new Point(Shapes[shapeIndex].Width, Shapes[shapeIndex].Height));
                    }
                    else
                    {
                        // The first path is filled white with no stroke. The second is stroked
                        // black with no fill, and it reuses the same Geometry object. Stretch.Fill
                        // on both makes the geometry scale to the element's size.
                        System.Windows.Shapes.Path tempPath = new System.Windows.Shapes.Path();
                        tempPath.Stroke = null;
                        tempPath.Fill = new SolidColorBrush(Colors.White);
                        tempPath.Stretch = Stretch.Fill;
                        tempPath.Data = System.Windows.Media.Geometry.Parse(Shapes[shapeIndex].PathData);
                        System.Windows.Shapes.Path temp2Path = new System.Windows.Shapes.Path();
                        temp2Path.Stroke = new SolidColorBrush(Colors.Black);
                        temp2Path.Fill = null;
                        temp2Path.Stretch = Stretch.Fill;
                        temp2Path.Data = tempPath.Data;

                        temp = new ShapeElement(MainWindow.Card, tempPath, temp2Path);
                        temp.PathData = Shapes[shapeIndex].PathData;
                    }

                    temp.IsMonochrome = Shapes[shapeIndex].IsMonochrome;
                    temp.ShapeOpacity = Shapes[shapeIndex].ShapeOpacity;
                    temp.EnableShadows = Shapes[shapeIndex].EnableShadows;
                    temp.ShadowColor = Shapes[shapeIndex].ShadowColor;
                    temp.ShadowDirection = Shapes[shapeIndex].ShadowDirection;
                    temp.ShadowDepth = Shapes[shapeIndex].ShadowDepth;
                    temp.ShadowOpacity = Shapes[shapeIndex].ShadowOpacity;
                    temp.ShadowBlur = Shapes[shapeIndex].ShadowBlur;
                    temp.DataSize = Shapes[shapeIndex].DataSize;
                    temp.ShowBorder = Shapes[shapeIndex].ShowBorder;
                    temp.BorderColor = Shapes[shapeIndex].BorderColor;
                    temp.BorderThickness = Shapes[shapeIndex].BorderThickness;
                    temp.BorderOpacity = Shapes[shapeIndex].BorderOpacity;
                    temp.EnableDashes = Shapes[shapeIndex].EnableDashes;
                    temp.DashArray = Shapes[shapeIndex].DashArray;
                    temp.GradientType = Shapes[shapeIndex].Gradient;
                    temp.DashLength = temp.DashArray[0];
                    temp.DashSpacing = temp.DashArray[1];
                    temp.GroupParentIndex = Shapes[shapeIndex].GroupParentIndex;
                    temp.AlwaysToBack = Shapes[shapeIndex].AlwaysToBack;
                    if (temp.AlwaysToBack)
                    {
                        MainWindow.Card.BackObjects.Add(temp);
                    }
                    temp.AlwaysToFront = Shapes[shapeIndex].AlwaysToFront;
                    if (temp.AlwaysToFront)
                    {
                        MainWindow.Card.FrontObjects.Add(temp);
                    }
                    temp.HorizontalSymmetry = Shapes[shapeIndex].HSymmetry;
                    temp.VerticalSymmetry = Shapes[shapeIndex].VSymmetry;
                    temp.Rotation = Shapes[shapeIndex].Rotation;
                    temp.Location = Shapes[shapeIndex].Location;

                    // Each branch rebuilds the WPF brush from the saved colour fields and assigns
                    // it to ShapeColor. If ColorType matches none of the three, ShapeColor is left
                    // as the constructor set it.
                    if (Shapes[shapeIndex].ColorType == FillColorType.SolidColor)
                    {
                        temp.Solid_Color = Shapes[shapeIndex].Solid_Color;
                        temp.SolidColorTemp = new SolidColorBrush(temp.Solid_Color);
                        temp.ShapeColor = temp.SolidColorTemp;
                    }
                    else if (Shapes[shapeIndex].ColorType == FillColorType.LinearGradient)
                    {
                        temp.Linear_Color1 = Shapes[shapeIndex].Linear_Color1;
                        temp.Linear_Color2 = Shapes[shapeIndex].Linear_Color2;
                        temp.Linear_StartPoint = Shapes[shapeIndex].Linear_StartPoint;
                        temp.Linear_EndPoint = Shapes[shapeIndex].Linear_EndPoint;

                        LinearGradientBrush tempColor = new LinearGradientBrush();
                        tempColor.StartPoint = temp.Linear_StartPoint;
                        tempColor.EndPoint = temp.Linear_EndPoint;
                        // The linear brush always has two stops, Linear_Color1 at offset 0 and
                        // Linear_Color2 at offset 1.
                        tempColor.GradientStops.Add(new GradientStop(temp.Linear_Color1, 0));
                        tempColor.GradientStops.Add(new GradientStop(temp.Linear_Color2, 1));
                        temp.LinearGradientTemp = tempColor;
                        temp.ShapeColor = temp.LinearGradientTemp;
                    }
                    else if (Shapes[shapeIndex].ColorType == FillColorType.RadialGradient)
                    {
                        temp.Radial_GradientOrigin = Shapes[shapeIndex].Radial_GradientOrigin;
                        temp.Radial_Center = Shapes[shapeIndex].Radial_Center;
                        temp.Radial_Offset = Shapes[shapeIndex].Radial_Offset;
                        temp.Radial_Color1 = Shapes[shapeIndex].Radial_Color1;
                        temp.Radial_Color2 = Shapes[shapeIndex].Radial_Color2;
                        temp.Radial_Color3 = Shapes[shapeIndex].Radial_Color3;

                        RadialGradientBrush tempColor = new RadialGradientBrush();
                        tempColor.GradientOrigin = temp.Radial_GradientOrigin;
                        tempColor.Center = temp.Radial_Center;
                        // The radial brush has three stops: at 0, at Radial_Offset, and at 1. For
                        // example, Radial_Offset 0.3 places Radial_Color2 at 30% of the radius
                        // between the inner and outer colours.
                        tempColor.GradientStops.Add(new GradientStop(temp.Radial_Color1, 0));
                        tempColor.GradientStops.Add(new GradientStop(temp.Radial_Color2, temp.Radial_Offset));
                        tempColor.GradientStops.Add(new GradientStop(temp.Radial_Color3, 1));
                        temp.RadialGradientTemp = tempColor;
                        temp.ShapeColor = temp.RadialGradientTemp;
                    }

                    // Every shape kind is resized to the saved Width and Height at the end. For
                    // polygons, this repeats the resize done when the polygon was built.
                    temp.SetNewSize(new Point(Shapes[shapeIndex].Width, Shapes[shapeIndex].Height));
                    MainWindow.Card.CurrentElement = temp;
                    shapeIndex++;
                }
                else if (Types[i].Type == SavingType.ElementType.Group)
                {
                    GroupObject temp = new GroupObject(MainWindow.Card);
                    temp.GroupIndex = Groups[groupIndex].GroupIndex;
                    // Keeps the card's next group number above every loaded GroupIndex, so later
                    // groups get fresh numbers. Example: loading groups 0 and 3 into a card whose
                    // counter is 1 raises it to 4.
                    MainWindow.Card.groupIndex = Math.Max(MainWindow.Card.groupIndex, temp.GroupIndex + 1);
                    temp.GroupParentIndex = Groups[groupIndex].GroupParentIndex;
                    temp.AlwaysToBack = Groups[groupIndex].AlwaysToBack;
                    if (temp.AlwaysToBack)
                    {
                        MainWindow.Card.BackObjects.Add(temp);
                    }
                    temp.AlwaysToFront = Groups[groupIndex].AlwaysToFront;
                    if (temp.AlwaysToFront)
                    {
                        MainWindow.Card.FrontObjects.Add(temp);
                    }
                    temp.HorizontalSymmetry = Groups[groupIndex].HSymmetry;
                    temp.VerticalSymmetry = Groups[groupIndex].VSymmetry;
                    temp.Rotation = Groups[groupIndex].Rotation;
                    temp.Location = Groups[groupIndex].Location;
                    temp.SetNewSize(new Point(Groups[groupIndex].Width, Groups[groupIndex].Height));
                    MainWindow.Card.CurrentElement = temp;
                    groupIndex++;
                }
            }

            // Group membership is restored in a second pass, after all groups exist, so a child
            // listed before its group in Types still finds its parent. GroupParentIndex -1 means
            // no parent. A parent index that matches no group is skipped.
            for (int i = 0; i < MainWindow.Card.Objects.Count; i++)
            {
                DrawableObject obj = MainWindow.Card.Objects[i];
                if (obj.GroupParentIndex != -1)
                {
                    // Parents are matched by the saved GroupIndex, not by position in the Groups
                    // array.
                    GroupObject groupTemp = MainWindow.Card.Groups.Find(delegate(GroupObject match) { return match.GroupIndex == obj.GroupParentIndex; });
                    if (groupTemp != null)
                    {
                        groupTemp.AddElement(obj);
                    }
                }
            }

            MainWindow.CheckPlans();
            MainWindow.bgControl.CardBackground.Solid_Color = Card.BackgroundColor;
            MainWindow.Card.CardSize = Card.Size;
            MainWindow.Card.DPI = Card.DPI;
            // The card size is stored in pixels. The millimetre size is derived from it here
            // through Utils.ConvertTo and is not saved itself.
            MainWindow.Card.MillimeterCardSize = new Point(Utils.ConvertTo(Units.Pixel, Units.Millimeter, Card.Size.X), Utils.ConvertTo(Units.Pixel, Units.Millimeter, Card.Size.Y));
            MainWindow.bgControl.BackgroundType = Card.BackgroundAlign;
            MainWindow.bgControl.PhysicalSize = Card.PhysicalResize;
            MainWindow.bgControl.TileModeIndex = Card.TileModeIndex;
            MainWindow.bgControl.HorizontalShift = Card.XShift;
            MainWindow.bgControl.VerticalShift = Card.YShift;
            MainWindow.bgControl.BackgroundRotation = Card.BackgroundRotation;
            MainWindow.bgControl.BackgroundImageExtension = Card.BackgroundImageExtension;
            MainWindow.Card.GridEnabled = Card.GridEnabled;
            // The grid toolbar button is set to match the restored grid state.
            MainWindow.bt_options_grid.IsChecked = Card.GridEnabled;
            MainWindow.Card.GridValue = Card.GridValue;
            MainWindow.Card.PrintSheetSize = Card.PrintSheetSize;
            MainWindow.Card.PrintCardMargin = Card.PrintCardMargin;
            MainWindow.Card.PrintSheetMargin = Card.PrintSheetMargin;
            MainWindow.Card.PrintRepetition = Card.PrintRepetition;
            MainWindow.CardBackground.ShowBorder = Card.ShowBorder;
            MainWindow.CardBackground.BorderColor = Card.BorderColor;
            MainWindow.CardBackground.BorderThickness = Card.BorderThickness;
            MainWindow.CardBackground.BorderOpacity = Card.BorderOpacity;
            MainWindow.CardBackground.EnableDashes = Card.EnableDashes;
            MainWindow.CardBackground.DashArray = Card.DashArray;
            MainWindow.CardBackground.DashLength = Card.DashArray[0];
            MainWindow.CardBackground.DashSpacing = Card.DashArray[1];
            // The border controls refresh right after the border fields and dash values are
            // restored, before the fill is handled.
            MainWindow.bgBorderControl.UpdateControls();

            // The background fill is rebuilt the same way as a shape fill. The gradient checkboxes
            // are set to mirror the type: None clears activategradient, while Linear and Radial
            // check it and select exactly one of enablelinear or enableradial.
            if (Card.Gradient == GradientType.None)
            {
                MainWindow.CardBackground.Solid_Color = Card.Solid_Color;
                MainWindow.CardBackground.SolidColorTemp = new SolidColorBrush(Card.Solid_Color);
                MainWindow.CardBackground.MainColor = MainWindow.CardBackground.SolidColorTemp;
                MainWindow.bgColorControl.cb_activategradient.IsChecked = false;
            }
            else if (Card.Gradient == GradientType.Linear)
            {
                MainWindow.CardBackground.Linear_Color1 = Card.Linear_Color1;
                MainWindow.CardBackground.Linear_Color2 = Card.Linear_Color2;
                MainWindow.CardBackground.Linear_StartPoint = Card.Linear_StartPoint;
                MainWindow.CardBackground.Linear_EndPoint = Card.Linear_EndPoint;

                LinearGradientBrush tempColor = new LinearGradientBrush();
                tempColor.StartPoint = Card.Linear_StartPoint;
                tempColor.EndPoint = Card.Linear_EndPoint;
                tempColor.GradientStops.Add(new GradientStop(Card.Linear_Color1, 0));
                tempColor.GradientStops.Add(new GradientStop(Card.Linear_Color2, 1));
                MainWindow.CardBackground.LinearGradientTemp = tempColor;
                MainWindow.CardBackground.MainColor = MainWindow.CardBackground.LinearGradientTemp;

                MainWindow.bgColorControl.cb_activategradient.IsChecked = true;
                MainWindow.bgColorControl.cb_enablelinear.IsChecked = true;
                MainWindow.bgColorControl.cb_enableradial.IsChecked = false;
            }
            else if (Card.Gradient == GradientType.Radial)
            {
                MainWindow.CardBackground.Radial_GradientOrigin = Card.Radial_GradientOrigin;
                MainWindow.CardBackground.Radial_Center = Card.Radial_Center;
                MainWindow.CardBackground.Radial_Offset = Card.Radial_Offset;
                MainWindow.CardBackground.Radial_Color1 = Card.Radial_Color1;
                MainWindow.CardBackground.Radial_Color2 = Card.Radial_Color2;
                MainWindow.CardBackground.Radial_Color3 = Card.Radial_Color3;

                RadialGradientBrush tempColor = new RadialGradientBrush();
                tempColor.GradientOrigin = Card.Radial_GradientOrigin;
                tempColor.Center = Card.Radial_Center;
                tempColor.GradientStops.Add(new GradientStop(Card.Radial_Color1, 0));
                tempColor.GradientStops.Add(new GradientStop(Card.Radial_Color2, Card.Radial_Offset));
                tempColor.GradientStops.Add(new GradientStop(Card.Radial_Color3, 1));
                MainWindow.CardBackground.RadialGradientTemp = tempColor;
                MainWindow.CardBackground.MainColor = MainWindow.CardBackground.RadialGradientTemp;

                MainWindow.bgColorControl.cb_activategradient.IsChecked = true;
                MainWindow.bgColorControl.cb_enablelinear.IsChecked = false;
                MainWindow.bgColorControl.cb_enableradial.IsChecked = true;
            }
            // The gradient type is written only after the matching brush and checkboxes have been
            // set.
            MainWindow.CardBackground.GradientType = Card.Gradient;

			// The string "null" is the marker written by UpdateElements for a card with no
			// background image. Any other value is decoded as Base64.
			if (Card.BackgroundImage != "null")
			{
				MainWindow.bgControl.BackgroundImage = ConvertFromStringToPicture(Card.BackgroundImage);
			}
			else
			{
				MainWindow.bgControl.BackgroundImage = null;
			}

            // Refreshes the background controls once all bgControl fields and the image have been
            // restored.
            MainWindow.bgControl.UpdateControls();
        }

        /// <summary>
        /// Encodes the card background image using the extension in Card.BackgroundImageExtension,
        /// so Card must already be populated. ".png" selects PNG. Anything else, including null or
        /// other image extensions, selects JPEG.
        /// </summary>
        private string ConvertFromPictureToString(BitmapSource element)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            BitmapEncoder encoder;

            if (Card.BackgroundImageExtension == ".png")
            {
                encoder = new PngBitmapEncoder();
            }
            else
            {
                encoder = new JpegBitmapEncoder();
            }

            encoder.Frames.Add(BitmapFrame.Create(element));
            encoder.Save(stream);
            // GetBuffer returns the stream's whole internal buffer, which can be longer than the
            // data written. Passing stream.Length limits the Base64 text to the encoded bytes
            // only.
            return Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length);
        }

        /// <summary>
        /// Same encoding as the overload above, but with the extension passed in. Pictures use this
        /// so each one is encoded with its own extension.
        /// </summary>
        private string ConvertFromPictureToString(BitmapSource element, string extension)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            BitmapEncoder encoder;

            if (extension == ".png")
            {
                encoder = new PngBitmapEncoder();
            }
            else
            {
                encoder = new JpegBitmapEncoder();
            }

            encoder.Frames.Add(BitmapFrame.Create(element));
            encoder.Save(stream);
            return Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length);
        }

        /// <summary>
        /// Decodes Base64 image text into a BitmapImage. Invalid Base64 throws FormatException from
        /// Convert.FromBase64String.
        /// </summary>
        private BitmapSource ConvertFromStringToPicture(string picture)
        {
            byte[] bytes = Convert.FromBase64String(picture);
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // The MemoryStream becomes the image's stream source and is not closed here.
            image.StreamSource = new MemoryStream(bytes);
            image.EndInit();
            return image;
        }

        /// <summary>
        /// Restores a picture's effect and its small icon from the saved index. An EffectIndex of
        /// -1 selects a new blur with the blur icon. Any other value indexes
        /// AvailableEffects.Effects and AvailableEffects.Pictures in parallel, so it must be valid
        /// for both.
        /// </summary>
        private void SetEffect(PictureElement pic, SavingPictureObject temp)
        {
            if (temp.EffectIndex == -1)
            {
                pic.BitmapEffect = new BlurEffect();
                pic.SmallEffectIcon = new BitmapImage(Utils.GetUriPath("images/blur.png"));
            }
            else
            {
                pic.BitmapEffect = AvailableEffects.Effects[temp.EffectIndex];
                pic.SmallEffectIcon = AvailableEffects.Pictures[temp.EffectIndex];
            }
        }
    }
}
