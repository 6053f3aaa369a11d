/*
 * Holds the state of one card being edited: its drawable objects sorted into typed lists, the
 * current selection, zoom and grid settings, and print layout values in millimetres. Assigning
 * CurrentElement routes through SetNewElement, which switches the main window's side menus. It
 * also completes a pending "add to group" or "align" gesture that the move and resize code
 * prepared through the internal flags. RenderToBitmap captures the card area as an image with
 * editing decorations hidden. CreatePdf tiles that image across a PDF page using the print
 * settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using sharpPDF;

namespace EasyCreateCard4
{
    public class CardObject
    {
        /// <summary>
        /// Backing field for CurrentElement. It is written only at the end of SetNewElement, after
        /// the menus have been updated.
        /// </summary>
        private DrawableObject currentElement;
        private Point cardSize;

        public int groupIndex;
        
        #region Constructor & Const

        /// <summary>
        /// Scale applied to every millimetre value (sheet size, margins, card size) to turn it into
        /// PDF page units for sharpPDF.
        /// </summary>
        private const float pdfFactor = 2.83464567f;

        public CardObject (MainWindow main)
        {
            MainWindow = main;

            Objects = new List<DrawableObject> ();
            Texts = new List<TextElement> ();
            Pictures = new List<PictureElement> ();
            Shapes = new List<ShapeElement> ();
            FrontObjects = new List<DrawableObject> ();
            BackObjects = new List<DrawableObject> ();
            Groups = new List<GroupObject> ();

            Zoom = 1.0f;
            DPI = 96.0f;
            // The print values below are in millimetres, since CreatePdf scales them by pdfFactor.
            // PrintRepetition is a count of copies, so the default of 2 by 5 places ten cards per
            // page.
            SelectedIndexCardSize = 1;
            GridValue = 1.0f;

            PrinterSettings = new PrintDialog ();

            PrintSheetSize = new Point (210.0f, 297.0f);
            PrintCardMargin = new Point (4.0f, 2.0f);
            PrintSheetMargin = new Point (18.0f, 5.0f);
            PrintRepetition = new Point (2.0f, 5.0f);

            currentElement = null;
        }

        #endregion

        #region Public Properties

        //General Properties
        public Grid CardArea { get; set; }
        public Rectangle CardBorder { get; set; }
        
        public MainWindow MainWindow { get; private set; }

        public List<DrawableObject> Objects { get; private set; }
        public List<TextElement> Texts { get; private set; }
        public List<PictureElement> Pictures { get; private set; }
        public List<ShapeElement> Shapes { get; private set; }
        public List<DrawableObject> FrontObjects { get; private set; }
        public List<DrawableObject> BackObjects { get; private set; }
        public List<GroupObject> Groups { get; private set; }

        /// <summary>
        /// Setting this property does more than store the value: it updates the side menus and
        /// status text, and may finish a grouping or alignment gesture in progress.
        /// </summary>
        public DrawableObject CurrentElement
        {
            get { return currentElement; }
            set { SetNewElement (value); }
        }

        public Point CardSize
        {
            get { return cardSize; }
            // CardArea must already be assigned, because the setter resizes that grid to match the
            // new size.
            set 
            {
                cardSize = value;
                CardArea.Width = value.X;
                CardArea.Height = value.Y;
            }
        }

        public BitmapSource BackgroundImage { get; set; }

        public TextElement CurrentTextElement { get; private set; }
        public PictureElement CurrentPictureElement { get; private set; }
        public ShapeElement CurrentShapeElement { get; private set; }

        //Move/Resize Properties
        internal bool IsPointingElement { get; set; }
        internal bool IsMovingElement { get; set; }
        internal bool IsResizingElement { get; set; }

        internal DrawableObject SelectingObject { get; set; }

        internal bool IsSelectingGroup { get; set; }
        internal DrawableObject SelectedGroup { get; set; }
        internal Point SelectedGroupMousePosition { get; set; }

        internal DrawableObject AlignSelectingObject { get; set; }
        internal DrawableObject AlignSelectedObject { get; set; }

        internal bool IsSelectingAlignObject { get; set; }
        internal bool IsAlignX { get; set; }
        public double Zoom { get; set; }        

        //Grid Properties
        public double DPI { get; set; }
        public bool GridEnabled { get; set; }
        public double GridValue { get; set; }

        //Print Properties
        public PrintDialog PrinterSettings { get; set; }
         
        public Point PrintSheetSize { get; set; }
        public Point PrintCardMargin { get; set; }
        public Point PrintSheetMargin { get; set; }
        public Point PrintRepetition { get; set; }

        internal Point MillimeterCardSize { get; set; }
        internal int SelectedIndexCardSize { get; set; }
        
        #endregion

        #region Set New Element

        private void SetNewElement (DrawableObject obj)
        {
            // All three typed references are cleared first, so at most one of them is non-null
            // afterwards: the one matching the new element's type.
            CurrentTextElement = null;
            CurrentPictureElement = null;
            CurrentShapeElement = null;

            if (obj is TextElement)
            {
                CurrentTextElement = (TextElement)obj;

                MainWindow.textMenu.SetNewElement (CurrentTextElement);

                MainWindow.ShowLeftMenus (MainWindow.textMenu);
                MainWindow.SetBottomText (MainWindow.CurrentLanguage[400]);
            }
            else if (obj is PictureElement)
            {
                CurrentPictureElement = (PictureElement)obj;

                MainWindow.picMenu.SetNewElement (CurrentPictureElement);

                MainWindow.ShowLeftMenus (MainWindow.picMenu);
                MainWindow.SetBottomText (MainWindow.CurrentLanguage [401]);
            }
            else if (obj is ShapeElement)
            {
                CurrentShapeElement = (ShapeElement)obj;

                MainWindow.shapeMenu.SetNewElement (CurrentShapeElement);

                MainWindow.ShowLeftMenus (MainWindow.shapeMenu);
                MainWindow.SetBottomText (MainWindow.CurrentLanguage[401]);
            }
            else
            {
                MainWindow.ShowLeftMenus (null);
                MainWindow.SetBottomText (MainWindow.CurrentLanguage[66]);
            }

            // A null selection hides the side menus again and calls DisableButtons with false,
            // while any real element calls it with true.
            if (obj == null)
            {
                MainWindow.ShowLeftMenus (null);
                MainWindow.DisableButtons (false);
            }           
            else           
                MainWindow.DisableButtons (true);            

            MainWindow.SetNewCurrentElement (obj);

            currentElement = obj;            

            // A pending grouping gesture: the object being dragged is added to the group that was
            // clicked, if there is one. Then it is centred on the stored mouse position and
            // reselected.
            if (IsSelectingGroup)
            {
                if (SelectedGroup != null)
                {
                    (SelectedGroup as GroupObject).AddElement (SelectingObject);
                    SelectedGroup = null;
                }

                // Every object that is not a group has its opacity multiplied by nine.
                foreach (DrawableObject b in Objects)                
                    if (b.GetType () != typeof (GroupObject))
                        b.Element.Opacity *= 9.0f;
                
                // The flag is cleared before CurrentElement is reassigned below. That assignment
                // calls SetNewElement again, and the recursive call must not re-enter this block.
                IsSelectingGroup = false;

                // Centres the object on the mouse point. For example, a 40 by 20 element dropped
                // at (100, 50) is placed at (80, 40).
                SelectingObject.Location = new Point(SelectedGroupMousePosition.X - SelectingObject.Element.RenderSize.Width / 2,
                                                     SelectedGroupMousePosition.Y - SelectingObject.Element.RenderSize.Height / 2);

                CurrentElement = SelectingObject;
                SelectedGroupMousePosition = new Point (0.0, 0.0);
                SelectingObject = null;
            }

            // A pending alignment gesture: AlignSelectingObject is centred on AlignSelectedObject
            // along one axis. If no target was chosen, the gesture is cancelled and the selection
            // is cleared.
            if (IsSelectingAlignObject)
            {
                if (AlignSelectedObject != null)
                {
                    if (IsAlignX)
                    {
                        // Locations of grouped objects are relative to their group. This offset
                        // removes the moving object's parent origin and adds the target's parent
                        // origin, so both centres are compared in the same frame.
                        double parentX = 0.0;

                        if (AlignSelectingObject.GroupParent != null)
                        {
                            parentX = -AlignSelectingObject.GroupParent.Location.X;
                        }

                        if (AlignSelectedObject.GroupParent != null)
                        {
                            parentX += AlignSelectedObject.GroupParent.Location.X;
                        }

                        // Horizontal centring with no parents: a target at X 100 and width 80,
                        // with a moving element of width 40, gives X = 100 + (80 - 40) / 2 = 120.
                        // Y is kept.
                        AlignSelectingObject.Location = new Point(AlignSelectedObject.Location.X + (AlignSelectedObject.Element.Width - AlignSelectingObject.Element.Width) / 2 + parentX,
                                                                  AlignSelectingObject.Location.Y);
                    }
                    else
                    {
                        double parentY = 0.0;

                        if (AlignSelectingObject.GroupParent != null)
                        {
                            parentY = -AlignSelectingObject.GroupParent.Location.Y;
                        }

                        if (AlignSelectedObject.GroupParent != null)
                        {
                            parentY += AlignSelectedObject.GroupParent.Location.Y;
                        }

                        // Same centring on the vertical axis, using heights and the parent Y
                        // offsets; X is kept.
                        AlignSelectingObject.Location = new Point(AlignSelectingObject.Location.X, AlignSelectedObject.Location.Y + (AlignSelectedObject.Element.Height - AlignSelectingObject.Element.Height) / 2 + parentY);
                    }

                    AlignSelectingObject.Element.Opacity *= 9.0f;

                    // Both flags are cleared before the recursive CurrentElement assignment, for
                    // the same reason as in the grouping branch.
                    IsSelectingAlignObject = false;
                    CurrentElement = AlignSelectingObject;
                    AlignSelectingObject = null;
                    AlignSelectedObject = null;
                }
                else
                {
                    AlignSelectingObject.Element.Opacity *= 9.0f;

                    IsSelectingAlignObject = false;
                    AlignSelectingObject = null;
                    AlignSelectedObject = null;
                    CurrentElement = null;
                }
            }

            // On the grouping and alignment paths this line also runs inside the recursive call,
            // so it is reached once per call.
            MainWindow.SetSelectionStatus (true);
        }

        #endregion

        #region Pdf Convertion

        public void CreatePdf (string fileName)
        {
            //Create main file
            pdfDocument pdf = new pdfDocument (Utils.ProjectName (), Environment.UserName);

            //Add page
            pdfPage rootPage = pdf.addPage ((int)(PrintSheetSize.Y * pdfFactor), (int)(PrintSheetSize.X * pdfFactor));

            //Create Image
            BitmapSource img = RenderToBitmap (); 
 
            // The card image is written as PNG to "card.png" in the current working directory. It
            // is then read back as a System.Drawing bitmap, the image type handed to sharpPDF's
            // addImage.
            using (FileStream fs = new FileStream ("card.png", FileMode.Create))
            {
                PngBitmapEncoder png = new PngBitmapEncoder ();
                png.Frames.Add (BitmapFrame.Create (img));

                png.Save (fs);
                // Rewinds the stream after saving, so the Bitmap constructor reads the PNG from
                // its first byte.
                fs.Position = 0;
                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap (fs))
                {
                    //Write images on page (with Print Settings)
                    for (int x = 0; x < MainWindow.Card.PrintRepetition.X; x++)
                    {
                        for (int y = 0; y < MainWindow.Card.PrintRepetition.Y; y++)
                        {
                            double px;
                            double py;

                            // Each column starts after the sheet margin plus x card widths and x
                            // inter-card gaps. With a card width of 85, a gap of 4 and a sheet
                            // margin of 18, column 1 starts at (85 + 4 + 18) * pdfFactor, which is
                            // about 303. At x = 0 both branches give the sheet margin alone.
                            if (x >= 1)
                                px = ((x) * MillimeterCardSize.X * pdfFactor) + (MainWindow.Card.PrintCardMargin.X * pdfFactor * x) + (MainWindow.Card.PrintSheetMargin.X * pdfFactor);
                            else
                                px = ((x) * MillimeterCardSize.X * pdfFactor) + (MainWindow.Card.PrintSheetMargin.X * pdfFactor);

                            if (y >= 1)
                                py = ((y) * MillimeterCardSize.Y * pdfFactor) + (MainWindow.Card.PrintCardMargin.Y * pdfFactor * y) + (MainWindow.Card.PrintSheetMargin.Y * pdfFactor); 
                            else
                                py = ((y) * MillimeterCardSize.Y * pdfFactor) + (MainWindow.Card.PrintSheetMargin.Y * pdfFactor); 

                            // The size arguments are passed Y first and X second, the same order
                            // used for addPage above. Each size is floored to whole units.
                            rootPage.addImage (b,
                                               (int)px,
                                               (int)py,
                                               (int)Math.Floor (MillimeterCardSize.Y * pdfFactor), 
                                               (int)Math.Floor (MillimeterCardSize.X * pdfFactor));
                        }
                    }

                    // The document is written inside the using block, while the bitmap it
                    // references is still undisposed.
                    pdf.createPDF (fileName); 
                }
            }
        }

        /// <summary>
        /// Convert a millimeter value to pixels at the card DPI
        /// </summary>
        /// <param name="value">Size to convert</param>
        /// <returns></returns>
        private double MillimeterToPixel (double value)
        {
            // Millimetres are divided by 10 to get centimetres, then by 2.54 to get inches, then
            // multiplied by DPI. For example, 25.4 mm at 96 DPI gives 96 pixels.
            return ((value / 10) / 2.54f) * MainWindow.Card.DPI;
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Remove all texts element from the card
        /// </summary>
        public void DeleteAllTexts ()
        {
            for (int i = 0; i < Texts.Count; i++)
            {
                Texts[i].RemoveFromCard ();
                // Each element is detached from the card and dropped from the combined Objects
                // list. The typed list is cleared once the loop ends.
                Objects.Remove (Texts[i]);
            }

            Texts.Clear ();
        }

        /// <summary>
        /// Remove all images element from the card
        /// </summary>
        public void DeleteAllPictures ()
        {
            for (int i = 0; i < Pictures.Count; i++)
            {
                Pictures[i].RemoveFromCard ();
                Objects.Remove (Pictures[i]);
            }

            Pictures.Clear ();
        }

        /// <summary>
        /// Remove all shapes element from the card
        /// </summary>
        public void DeleteAllShapes ()
        {
            for (int i = 0; i < Shapes.Count; i++)
            {
                Shapes[i].RemoveFromCard ();
                Objects.Remove (Shapes[i]);
            }

            Shapes.Clear ();
        }

        /// <summary>
        /// Remove all groups element from the card
        /// </summary>
        private void DeleteAllGroups ()
        {
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].RemoveFromCard ();
                Objects.Remove (Groups[i]);
            }

            Groups.Clear ();
        }

        /// <summary>
        /// Remove all groups, all texts, pictures and shapes from the card
        /// </summary>

        public void ClearAll ()
        {
            // Groups are deleted after their member types. The background preview and drawing are
            // then reset through the main window's background control.
            DeleteAllTexts ();
            DeleteAllPictures ();
            DeleteAllShapes ();
            DeleteAllGroups ();
            MainWindow.bgControl.img_preview.Source = null;
            MainWindow.bgControl.DrawBackground (null);
        }

        /// <summary>
        /// Get the Objects count
        /// </summary>
        /// <returns>The Objects count</returns>
        public int GetObjectCount ()
        {
            // Objects also contains the groups, so they are subtracted. For example, 5 objects of
            // which 2 are groups gives 3.
            return Objects.Count - Groups.Count;
        }

        #endregion

        #region Utility Functions

        public BitmapSource RenderToBitmap ()
        {
            // The bitmap has the card's pixel size at 96 DPI; fractional sizes are truncated by
            // the int casts.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap ((int)this.CardSize.X,
                                                                            (int)this.CardSize.Y,
                                                                            96d,
                                                                            96d,
                                                                            PixelFormats.Pbgra32);

            renderTargetBitmap.Clear ();
            // Text borders and group hover markers are collapsed before capture so they do not
            // appear in the image. ShowElements restores them before returning.
            HideElements ();

            DrawingVisual drawingVisual = new DrawingVisual ();

            FormattedText formattedText = new FormattedText (MainWindow.CurrentLanguage[311],
                                                             System.Globalization.CultureInfo.CurrentCulture,
                                                             FlowDirection.LeftToRight,
                                                             new Typeface ("Arial"),
                                                             18.0,
                                                             new SolidColorBrush (Color.FromArgb (200, 0, 0, 0)));

            // Places the watermark 10 pixels from the left and bottom edges. With a card height of
            // 200 and a text height of 21, it is drawn at y = 169.
            Point textPosition = new Point (10, CardArea.Height - formattedText.Height - 10);

            using (DrawingContext drawingContext = drawingVisual.RenderOpen ())
            {
                VisualBrush vb = new VisualBrush (CardArea);
                drawingContext.DrawRectangle (vb,
                                              null,
                                              new Rect (new Point (),
                                                        new Point (CardArea.Width,
                                                                   CardArea.Height)));

                //If not activated, Draw the watermark
                if (!MainWindow.IsActivated)
                {
                    drawingContext.DrawText (formattedText, textPosition);
                }
            }

            renderTargetBitmap.Render (drawingVisual);
            // A clone is returned, so later use of the image does not depend on the render target
            // created here.
            BitmapSource bs = renderTargetBitmap.Clone ();

            ShowElements ();

            return bs;
        }

        /// <summary>
        /// Collapses the editing-only visuals: each text's ElementBorder and each group's
        /// MouseHover.
        /// </summary>
        private void HideElements ()
        {
            foreach (TextElement t in Texts)
                t.ElementBorder.Visibility = Visibility.Collapsed;

            foreach (GroupObject g in Groups)
                g.MouseHover.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the same visuals as HideElements back to Visible.
        /// </summary>
        private void ShowElements ()
        {
            foreach (TextElement t in Texts)
                t.ElementBorder.Visibility = Visibility.Visible;

            foreach (GroupObject g in Groups)
                g.MouseHover.Visibility = Visibility.Visible;
        }

        #endregion
    }
}
