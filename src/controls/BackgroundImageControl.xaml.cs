/*
 * Edits a card's background: a solid colour chosen in a colour dialog, an optional image taken
 * from template folders or from disk, how that image is projected (fill, centre, tile or uniform)
 * with offsets and rotation, and a linear or radial gradient from CardBackground. Most handlers
 * store their value in a property of this control and then call DrawBackground. DrawBackground
 * rebuilds a DrawingBrush from those properties and assigns it to the card area's Background. The
 * preview image is the working copy: Previous, Next, Browse and Delete change it, and Set copies
 * it into MainWindow.Card.BackgroundImage. DrawBackground reads CardBackground and Card, so both
 * must be set before it runs. UpdateControls pushes stored property values back into the controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace EasyCreateCard4
{
    /// <summary>
    /// Interaction logic for BackgroundImageControl.xaml
    /// </summary>
    public partial class BackgroundImageControl : System.Windows.Controls.UserControl
    {
        #region Properties

        /// <summary>
        /// Link to the MainWindow
        /// </summary>
        public MainWindow MainWindow { get; set; }

        /// <summary>
        /// Source to the card object
        /// </summary>
        public CardObject Card { get; set; }

        /// <summary>
        /// Source for the card background
        /// </summary>
        public CardBackground CardBackground { get; set; }

        /// <summary>
        /// Background Type
        /// </summary>
        public BackgroundAlignment BackgroundType { get; set; }

        /// <summary>
        /// Tile mode of the background
        /// </summary>
        public TileMode Tile { get; set; }

        /// <summary>
        /// Give the source image
        /// </summary>
        public BitmapSource BackgroundImage { get; set; }

        /// <summary>
        /// Give the source image extension
        /// </summary>
        public string BackgroundImageExtension { get; set; }

        /// <summary>
        /// True if backgournd image calculate in physical size
        /// </summary>
        public bool PhysicalSize { get; set; }

        /// <summary>
        /// True if card have a background
        /// </summary>
        public bool HaveBackground { get; set; }

        /// <summary>
        /// Give the current tile mode background index
        /// </summary>
        public int TileModeIndex { get; set; }

        /// <summary>
        /// Give the current horizontal shift in pixel
        /// </summary>
        public double HorizontalShift { get; set; }

        /// <summary>
        /// Give the current vertical shift in pixel
        /// </summary>
        public double VerticalShift { get; set; }

        /// <summary>
        /// Give the current rotation of the background image
        /// </summary>
        public double BackgroundRotation { get; set; }

        #endregion Properties

        #region Variables

        /// <summary>
        /// Path to the template directory
        /// </summary>
        private string filesPath;

        /// <summary>
        /// Extension to the template directory
        /// </summary>
        private string pathExtension;

        /// <summary>
        /// Template index position
        /// </summary>
        private int prIndex=-1;
        /// <summary>
        /// Each of the three template combo entries has its own cursor into its folder's file list,
        /// like prIndex above. -1 means nothing has been shown yet, so the first Next lands on file
        /// 0 and the first Previous, going to -2, wraps to the last file.
        /// </summary>
        private int stIndex=-1;
        private int faIndex = -1;

        /// <summary>
        /// Give the current index
        /// </summary>
        private int currentIndex;

        #endregion Variables

        /// <summary>
        /// Create a BackgroundImageControl
        /// </summary>
        /// <param name="main">Parent window</param>
        public BackgroundImageControl(MainWindow main)
        {
            // InitializeComponent must run first because LoadLanguage writes into the named XAML
            // controls.
            InitializeComponent();
            MainWindow = main;
            // LoadLanguage also fills the three combo boxes. The template combo defaults to entry
            // 1, which matches the Pr folder set two lines below.
            LoadLanguage();
            // This path is appended to Environment.CurrentDirectory, so templates are looked up
            // under the working directory of the process.
            filesPath = "\\data\\Templates\\";
            pathExtension = "Pr\\";
            // Plain tiling is used until the tile-type combo picks a flip mode.
            Tile = TileMode.Tile;
        }

        /// <summary>
        /// Fonction called when control is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Fonction to set language for label and other things
        /// </summary>
        public void LoadLanguage()
        {
            lbl_top.Content = MainWindow.CurrentLanguage[137]; // Pattern menu of background
            ep_fond.Header = MainWindow.CurrentLanguage[138]; // Edit the background
            gb_fond.Header = MainWindow.CurrentLanguage[139]; // Background selector
            lbl_bgcolor.Content = MainWindow.CurrentLanguage[141]; // Single color
            bt_bgcolor.Content = MainWindow.CurrentLanguage[23]; // Browse...
            lbl_template.Content = MainWindow.CurrentLanguage[142]; // Template to select
            // Clearing the items drops the selection, so the index is saved first and restored
            // after the localized entries are re-added. On the first call it is -1 and falls back
            // to entry 1, Pro.
            int indexcbx = cb_template.SelectedIndex; // keep the current selection
            if(indexcbx==-1)
            {
                indexcbx = 1;
            }
            // Both Clear and the later SelectedIndex assignment raise
            // cb_template_SelectionChanged. With index -1 no case matches, so pathExtension keeps
            // its value.
            cb_template.Items.Clear(); // clear the ComboBox items
            cb_template.Items.Add(MainWindow.CurrentLanguage[143]); // Standard
            cb_template.Items.Add(MainWindow.CurrentLanguage[144]); // Pro
            cb_template.Items.Add(MainWindow.CurrentLanguage[145]); // Fanart
            cb_template.SelectedIndex = indexcbx; // Put back the selection
            lbl_preview.Content = MainWindow.CurrentLanguage[146]; // Preview
            bt_previous.Content = MainWindow.CurrentLanguage[147]; // Previous
            bt_next.Content = MainWindow.CurrentLanguage[148]; // Next
            bt_browse.Content = MainWindow.CurrentLanguage[149]; // Browse...
            bt_delete.Content = MainWindow.CurrentLanguage[150]; // Delete
            bt_valid.Content = MainWindow.CurrentLanguage[152]; // Set
            lbl_bg_pos.Content = MainWindow.CurrentLanguage[155]; // Project method
            // Same save-and-restore as above, defaulting to Fill. The SelectionChanged events this
            // raises only redraw once CardBackground is set.
            int indexcbx2 = cb_bg_pos.SelectedIndex; // keep the current selection
            if (indexcbx2 == -1)
            {
                indexcbx2 = 0;
            }
            cb_bg_pos.Items.Clear(); // clear the ComboBox items
            // Item order must match the index mapping in BackgroundStretching and UpdateControls:
            // 0 Fill, 1 Center, 2 Tile, 3 Uniform.
            cb_bg_pos.Items.Add(MainWindow.CurrentLanguage[156]); // Fill
            cb_bg_pos.Items.Add(MainWindow.CurrentLanguage[157]); // Center
            cb_bg_pos.Items.Add(MainWindow.CurrentLanguage[336]); // Tile
            cb_bg_pos.Items.Add(MainWindow.CurrentLanguage[338]); // Uniform
            cb_bg_pos.SelectedIndex = indexcbx2;
            lbl_tiletype.Content = MainWindow.CurrentLanguage[339]; // Tile type
            // Defaults to plain tile. During the clear, cb_tiletype_SelectionChanged briefly
            // stores -1 in TileModeIndex until the restored index overwrites it.
            int indexcbx3 = cb_tiletype.SelectedIndex; // keep the current selection
            if (indexcbx3 == -1)
            {
                indexcbx3 = 0;
            }
            cb_tiletype.Items.Clear(); // clear the ComboBox items
            // Order must match cb_tiletype_SelectionChanged: 0 Tile, 1 FlipX, 2 FlipY, 3 FlipXY.
            cb_tiletype.Items.Add(MainWindow.CurrentLanguage[340]); // Tile
            cb_tiletype.Items.Add(MainWindow.CurrentLanguage[341]); // Flip horizontal
            cb_tiletype.Items.Add(MainWindow.CurrentLanguage[342]); // Flip vertical
            cb_tiletype.Items.Add(MainWindow.CurrentLanguage[343]); // Flip
            cb_tiletype.SelectedIndex = indexcbx3;
            lbl_xshift.Content = MainWindow.CurrentLanguage[344]; // Horizontal offset
            lbl_yshift.Content = MainWindow.CurrentLanguage[345]; // Vertical offset
            lbl_rotation.Content = MainWindow.CurrentLanguage[346]; // Picture rotation
            cb_physicsize.Content = MainWindow.CurrentLanguage[337]; // Calculate in physical
            gb_tile.Header = MainWindow.CurrentLanguage[336]; // Tile
            lbl_freepixel.Text = MainWindow.CurrentLanguage[352]; // Free Image Size...
        }

        /// <summary>
        /// Update current background
        /// </summary>
        public void UpdateControls ()
        {
            // The preview is set first so that the selection and slider handlers fired by the
            // assignments below redraw with this image.
            img_preview.Source = BackgroundImage;
            // Maps the stored alignment to its combo index. A changed index raises
            // cb_bg_pos_SelectionChanged, which maps it back through BackgroundStretching and
            // redraws.
            switch (BackgroundType)
            {
                case BackgroundAlignment.Fill:
                    cb_bg_pos.SelectedIndex = 0;
                    break;
                case BackgroundAlignment.Center:
                    cb_bg_pos.SelectedIndex = 1;
                    break;
                case BackgroundAlignment.Tile:
                    cb_bg_pos.SelectedIndex = 2;
                    break;
                case BackgroundAlignment.Uniform:
                    cb_bg_pos.SelectedIndex = 3;
                    break;

            }
            // Setting IsChecked in code does not raise Click, so PhysicalSize is not rewritten
            // here.
            cb_physicsize.IsChecked = PhysicalSize;
            // When the index changes, this raises cb_tiletype_SelectionChanged, which rebuilds
            // Tile from it.
            cb_tiletype.SelectedIndex = TileModeIndex;
            // Shifts are stored in pixels but the sliders show millimetres. The ValueChanged
            // handlers convert back, so the stored value makes a round trip through both units.
            tb_xshift.Value = Utils.ConvertTo(Units.Pixel, Units.Millimeter, HorizontalShift);
            tb_yshift.Value = Utils.ConvertTo(Units.Pixel, Units.Millimeter, VerticalShift);
            tb_rotation.Value = BackgroundRotation;

            // This final redraw covers the case where no assignment above changed a value and so
            // no handler fired.
            DrawBackground(img_preview.Source as BitmapSource);
        }

        #region Background color events

        /// <summary>
        /// Function called when the user select a color for the background
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_bgcolor_Click(object sender, RoutedEventArgs e)
        {
            // FromRgb below ignores the dialog colour's alpha, so the result is always opaque.
            System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                rec_bgcolor.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(dialog.Color.R,dialog.Color.G,dialog.Color.B));
                // DrawBackground reads the fill colour from CardBackground; the swatch above only
                // displays it.
                CardBackground.Solid_Color = System.Windows.Media.Color.FromRgb(dialog.Color.R, dialog.Color.G, dialog.Color.B);
                
                // Redraws with the current preview image, so the new colour shows behind the
                // image, or alone when the preview is empty.
                DrawBackground(img_preview.Source as BitmapSource);
            }
        }

        #endregion Background color events

        #region Background templates

        /// <summary>
        /// Fonction to select the template directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_template_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selects the subfolder under filesPath. Index -1, seen while LoadLanguage clears the
            // items, matches no case and keeps the previous folder. The per-template cursors are
            // not reset, so each folder resumes where it was left.
            switch (cb_template.SelectedIndex)
            {
                case 0:
                    {
                        pathExtension = "St\\";
                        break;
                    }
                case 1:
                    {
                        pathExtension = "Pr\\";
                        break;
                    }
                case 2:
                    {
                        pathExtension = "Fa\\";
                        break;
                    }
            }
        }

        /// <summary>
        /// Function called when the next button is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_next_Click(object sender, RoutedEventArgs e)
        {
            // Next only changes the preview; nothing reaches the card until Set. The full path is
            // rebuilt from the working directory on every click.
            if (Directory.Exists(Environment.CurrentDirectory + filesPath + pathExtension))
            {
                // Each template keeps its own cursor, and advancing past the last file wraps to 0.
                // Example: with 3 files and stIndex 2, the increment gives 3, which is >= 3, so it
                // wraps to 0.
                switch (cb_template.SelectedIndex)
                {
                    case 0:
                        {
                            stIndex++;
                            if (stIndex >= Directory.GetFiles(Environment.CurrentDirectory + filesPath + pathExtension).Length)
                            {
                                stIndex = 0;
                            }
                            currentIndex = stIndex;
                            break;
                        }
                    case 1:
                        {
                            prIndex++;
                            if (prIndex >= Directory.GetFiles(Environment.CurrentDirectory + filesPath + pathExtension).Length)
                            {
                                prIndex = 0;
                            }
                            currentIndex = prIndex;
                            break;
                        }
                    case 2:
                        {
                            faIndex++;
                            if (faIndex >= Directory.GetFiles(Environment.CurrentDirectory + filesPath + pathExtension).Length)
                            {
                                faIndex = 0;
                            }
                            currentIndex = faIndex;
                            break;
                        }
                }
                // The file list is read again here, so the cursor indexes whatever the folder
                // holds at the moment of the click.
                FileInfo f = new FileInfo(Directory.GetFiles(Environment.CurrentDirectory + filesPath + pathExtension)[currentIndex]);
                BackgroundImageExtension = f.Extension;
       
                img_preview.Source = new BitmapImage(new Uri(f.FullName));
                
            }
            else
            {
                // The message ends with the full path of the missing folder. The cursors are left
                // unchanged.
                System.Windows.MessageBox.Show(MainWindow.CurrentLanguage[151] + Environment.NewLine + Environment.CurrentDirectory + filesPath + pathExtension, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Stop);
            }

        }

        /// <summary>
        /// Function called when the user click on the previous button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_previous_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of Next: stepping below 0 wraps to the last file. Example: with 4 files and
            // prIndex still -1, the decrement gives -2, which is < 0, so it becomes 3.
            if (Directory.Exists(Environment.CurrentDirectory + filesPath + pathExtension))
            {
                switch (cb_template.SelectedIndex)
                {
                    case 0:
                        {
                            stIndex--;
                            if (stIndex < 0)
                            {
                                stIndex = Directory.GetFiles(Environment.CurrentDirectory + filesPath + pathExtension).Length - 1;
                            }
                            currentIndex = stIndex;
                            break;
                        }
                    case 1:
                        {
                            prIndex--;
                            if (prIndex < 0)
                            {
                                prIndex = Directory.GetFiles(Environment.CurrentDirectory + filesPath + pathExtension).Length - 1;
                            }
                            currentIndex = prIndex;
                            break;
                        }
                    case 2:
                        {
                            faIndex--;
                            if (faIndex < 0)
                            {
                                faIndex = Directory.GetFiles(Environment.CurrentDirectory + filesPath + pathExtension).Length - 1;
                            }
                            currentIndex = faIndex;
                            break;
                        }
                }
                // Same lookup as Next: the preview changes, but the card is left alone until Set.
                FileInfo f = new FileInfo(Directory.GetFiles(Environment.CurrentDirectory + filesPath + pathExtension)[currentIndex]);
                BackgroundImageExtension = f.Extension;
                img_preview.Source = new BitmapImage(new Uri(f.FullName));
                
            }
            else
            {
                System.Windows.MessageBox.Show(MainWindow.CurrentLanguage[151] + Environment.NewLine + Environment.CurrentDirectory + filesPath + pathExtension, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Stop);
            }

        }

        /// <summary>
        /// Function called when the user click on the validation button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_valid_Click(object sender, RoutedEventArgs e)
        {
            // Copies the preview into the card model. After Delete the preview is null, so null is
            // copied.
            MainWindow.Card.BackgroundImage = (BitmapSource)img_preview.Source;
            
            DrawBackground(img_preview.Source as BitmapSource);

            // BackgroundStretching copies the projection combo's index into BackgroundType after
            // the draw, so it affects later redraws.
            BackgroundStretching();
        }

        #endregion Background templates

        #region Background updating method

        /// <summary>
        /// Function to draw background
        /// </summary>
        /// <param name="image">Image source</param>
        public void DrawBackground(BitmapSource image)
        {
            // Rebuilds the whole background from this control's properties on every call. Layers
            // go into one DrawingGroup and are drawn in the order added: solid colour, then image,
            // then gradient on top.
            DrawingBrush drawingBrush1 = new DrawingBrush();

            // This drawing group holds the background layers.
            DrawingGroup aGroup = new DrawingGroup();

            // Define the background color
            SolidColorBrush aBrush = new SolidColorBrush(CardBackground.Solid_Color);

            // extendGroup starts empty. The colour rectangle is added here, or, for Tile with an
            // image, in the Tile case, sized to one tile.
            GeometryGroup extendGroup = new GeometryGroup();
            GeometryDrawing background = new GeometryDrawing(aBrush, null, extendGroup);
            // Without an image, or for any projection other than Tile, the colour spans the whole
            // card area.
            if (image == null || (image != null && this.BackgroundType != BackgroundAlignment.Tile))
            {
                extendGroup.Children.Add(new RectangleGeometry(new Rect(0, 0, Card.CardArea.Width, Card.CardArea.Height)));
                aGroup.Children.Add(background);
            }
            // Give default values to var
            HaveBackground = false;
            // These are reset first, so after DrawBackground(null), as Delete calls it,
            // HaveBackground is false and BackgroundImage is null.
            BackgroundImage = null;

            // Check if there is an image
            if (image != null)
            {
                // Memorize variables
                HaveBackground = true;
                // BackgroundImage ends up as the image last drawn, which is what UpdateControls
                // puts back into the preview.
                BackgroundImage = image;
                
                // Diplay the image background
                ImageBrush image1Brush = new ImageBrush(image);
                GeometryGroup image1Geo = new GeometryGroup();
                GeometryDrawing image1Drawing = new GeometryDrawing(image1Brush, null, image1Geo);


                // Image size in device-independent units, used as it is unless PhysicalSize is on.
                System.Windows.Point p = new System.Windows.Point(image.Width, image.Height);
                
                if (PhysicalSize)
                {
                    // Physical mode rescales the size by the image DPI relative to the card's DPI.
                    // Example: a 100-wide image whose DpiX equals Card.DPI gives 100 * 0.3937 * 2
                    // * 1, about 78.7.
                    p = new System.Windows.Point((image.Width * 0.3937f)*2 * (image.DpiX /Card.DPI), (image.Height * 0.3937f)*2 * (image.DpiY / Card.DPI));
                }

                // Each case puts one rectangle into image1Geo. The ImageBrush, whose default
                // Stretch is Fill, stretches the picture over that rectangle.
                switch (BackgroundType)
                {
                    case BackgroundAlignment.Fill:
                        {
                            // Fill uses the whole card as the rectangle, so the picture is
                            // stretched to the card whatever its aspect ratio. The rotation turns
                            // the rectangle about the card centre.
                            image1Geo.Children.Add(new RectangleGeometry(new Rect(0, 0, MainWindow.Card.CardArea.Width, MainWindow.Card.CardArea.Height)));
                            image1Geo.Transform = new RotateTransform(BackgroundRotation, Card.CardArea.Width / 2, Card.CardArea.Height / 2);
                            drawingBrush1.Stretch = System.Windows.Media.Stretch.None;
                            drawingBrush1.TileMode = TileMode.None;
                            break;
                        }
                    case BackgroundAlignment.Center:
                        {
                            // Center uses a p-sized rectangle centred on the card. Example: a card
                            // 300 wide and p.X 100 give a left edge of 150 - 50 = 100.
                            image1Geo.Children.Add(new RectangleGeometry(new Rect(MainWindow.Card.CardArea.Width/2 - p.X/2, MainWindow.Card.CardArea.Height/2 - p.Y/2, p.X, p.Y)));
                            image1Geo.Transform = new RotateTransform(BackgroundRotation, Card.CardArea.Width / 2, Card.CardArea.Height / 2);
                            drawingBrush1.Stretch = System.Windows.Media.Stretch.None;
                            drawingBrush1.TileMode = TileMode.None;
                            break;
                        }
                    case BackgroundAlignment.Tile:
                        {
                            // In Tile, one tile is p plus the shift, so the shift opens a strip of
                            // solid colour on the right and bottom of every tile. Example: p
                            // 100x50 with shifts 10 and 0 gives 110x50 tiles, each holding a
                            // 100x50 picture.
                            extendGroup.Children.Add(new RectangleGeometry(new Rect(0, 0, p.X+HorizontalShift, p.Y+VerticalShift)));
                            aGroup.Children.Add(background);
                            image1Geo.Children.Add(new RectangleGeometry(new Rect(0, 0, p.X, p.Y)));
                            // Here the rotation is on the brush, about the tile centre, so each
                            // tile's picture turns inside its own rectangle.
                            image1Brush.Transform = new RotateTransform(BackgroundRotation, p.X /2, p.Y /2);
                            drawingBrush1.Stretch = System.Windows.Media.Stretch.None;
                            // Tile comes from the tile-type combo; FlipX, FlipY and FlipXY mirror
                            // alternate tiles.
                            drawingBrush1.TileMode = Tile;
                            drawingBrush1.Viewport = new Rect(0,0,(p.X+HorizontalShift), (p.Y+VerticalShift));
                            // Absolute units make the Viewport a fixed tile size in the card's
                            // coordinates rather than a fraction of the painted area.
                            drawingBrush1.ViewportUnits = BrushMappingMode.Absolute;
                            break;
                        }
                    case BackgroundAlignment.Uniform:
                        {
                            // Uniform fits the whole picture inside the card while keeping its
                            // aspect ratio. If the card is relatively wider, height is the limit
                            // and the picture is centred horizontally; otherwise width is the
                            // limit and it is centred vertically. Example: card 300x200 and p
                            // 100x100 give 3 >= 2, so p2 is 200x200, placed at x = 150 - 100 = 50.
                            if ((Card.CardArea.Width / p.X) >= (Card.CardArea.Height / p.Y))
                            {
                                System.Windows.Point p2 = new System.Windows.Point(((Card.CardArea.Height) * (p.X / p.Y)), (Card.CardArea.Height));
                                image1Geo.Children.Add(new RectangleGeometry(new Rect(Card.CardArea.Width / 2 - p2.X / 2, 0, p2.X, p2.Y)));
                                
                            }
                            else
                            {
                                System.Windows.Point p2 = new System.Windows.Point((Card.CardArea.Width), (Card.CardArea.Width) * (p.Y / p.X));
                                image1Geo.Children.Add(new RectangleGeometry(new Rect(0, Card.CardArea.Height / 2 - p2.Y / 2, p2.X, p2.Y)));
                            }
                            
                            // Here rotation is applied to the brush around the card centre, not to
                            // the geometry as in Fill and Center.
                            image1Brush.Transform = new RotateTransform(BackgroundRotation, Card.CardArea.Width / 2, Card.CardArea.Height / 2);
                            drawingBrush1.Stretch = System.Windows.Media.Stretch.None;
                            drawingBrush1.TileMode = TileMode.None;
                            break;
                        }
                }

                // Diplay the image background

                aGroup.Children.Add(image1Drawing);
            }

            // Is a linear gradient effect
            if (CardBackground.GradientType == GradientType.Linear)
            {
                // The linear gradient covers the whole card above the image, using
                // CardBackground.LinearGradientTemp as the brush as it stands.
                GeometryGroup g = new GeometryGroup();
                g.Children.Add(new RectangleGeometry(new Rect(0, 0, MainWindow.Card.CardArea.Width, MainWindow.Card.CardArea.Height)));
                GeometryDrawing gradientDrawing = new GeometryDrawing(CardBackground.LinearGradientTemp, null, g);
                aGroup.Children.Add(gradientDrawing);
            }
            // Is a radial gradient effect
            if (CardBackground.GradientType == GradientType.Radial)
            {
                // Same for the radial gradient. GradientType holds one value, so at most one
                // gradient layer is added.
                GeometryGroup g = new GeometryGroup();
                g.Children.Add(new RectangleGeometry(new Rect(0, 0, MainWindow.Card.CardArea.Width, MainWindow.Card.CardArea.Height)));
                GeometryDrawing gradientDrawing = new GeometryDrawing(CardBackground.RadialGradientTemp, null, g);
                aGroup.Children.Add(gradientDrawing);
            }


            // The Stretch, TileMode and Viewport settings above differ per case. Without an image,
            // drawingBrush1 keeps DrawingBrush defaults.
            drawingBrush1.Drawing = aGroup;

            // Replaces the card area's background brush; nothing is drawn into the preview image.
            MainWindow.Card.CardArea.Background = drawingBrush1;
        }

        #endregion Background updating method

        #region Background transformation method

        /// <summary>
        /// Function called when the user click on the delete button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_delete_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the preview and drawing with null leaves only the solid colour and
            // gradient, and sets HaveBackground to false. The card's BackgroundImage only changes
            // on a later Set.
            img_preview.Source = null;
            DrawBackground(null);
        }

        /// <summary>
        /// Function called when user wants display a new image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_browse_Click(object sender, RoutedEventArgs e)
        {
            // Open a dialog
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            // Starts in the user's Pictures folder, with the filter string taken from the language
            // table.
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            dialog.Filter = MainWindow.CurrentLanguage[153];
            // ShowDialog returns a nullable bool; cancelling gives false and nothing changes.
            if ((bool)dialog.ShowDialog())
            {
                try
                {
                    // If BitmapImage throws, the assignment never happens and the previous preview
                    // stays. The catch then shows the localized error.
                    img_preview.Source = new BitmapImage(new Uri(dialog.FileName));
                    FileInfo f = new FileInfo(dialog.FileName);
                    BackgroundImageExtension = f.Extension;
                    // Unlike Next and Previous, Browse draws straight away, so the card shows the
                    // picked image before Set.
                    DrawBackground(img_preview.Source as BitmapSource);
                    
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(MainWindow.CurrentLanguage[154] + Environment.NewLine + Environment.CurrentDirectory + ex.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Stop);
                }

            }
        }

        /// <summary>
        /// Function called when user wants change the image behavior
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_bg_pos_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skipped while CardBackground is null, which covers the events LoadLanguage raises
            // from the constructor.
            if (CardBackground != null)
            {
                // BackgroundType must be updated before DrawBackground, which reads it.
                BackgroundStretching();
                DrawBackground(img_preview.Source as BitmapSource);
                // The tile-type box is enabled only for index 2, Tile; the other projections
                // ignore Tile.
                if (cb_bg_pos.SelectedIndex == 2)
                {
                    gb_tile.IsEnabled = true;
                }
                else
                {
                    gb_tile.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Fonction for stretching the background image
        /// </summary>
        private void BackgroundStretching()
        {
            // Indexes follow the item order set in LoadLanguage. -1 or any other value leaves
            // BackgroundType unchanged.
            switch (cb_bg_pos.SelectedIndex)
            {
                case 0:
                    BackgroundType = BackgroundAlignment.Fill;
                    break;
                case 1:
                    BackgroundType = BackgroundAlignment.Center;
                    break;
                case 2:
                    BackgroundType = BackgroundAlignment.Tile;
                    break;
                case 3:
                    BackgroundType = BackgroundAlignment.Uniform;
                    break;

            }

            
        }

        /// <summary>
        /// Function called when user want calculate image size in physical mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_physicsize_Click(object sender, RoutedEventArgs e)
        {
            // Updates the flag and redraws. Only Center, Tile and Uniform use p, so Fill looks the
            // same either way.
            PhysicalSize = cb_physicsize.IsChecked.Value;
            DrawBackground(img_preview.Source as BitmapSource);
        }

        /// <summary>
        /// Function called when user what update the tile mode parameter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_tiletype_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guarded like cb_bg_pos, but TileModeIndex below is recorded even during
            // construction, so UpdateControls can restore the index later.
            if (CardBackground != null)
            {
                switch (cb_tiletype.SelectedIndex)
                {
                    case 0:
                        Tile = TileMode.Tile;
                        break;
                    case 1:
                        Tile = TileMode.FlipX;
                        break;
                    case 2:
                        Tile = TileMode.FlipY;
                        break;
                    case 3:
                        Tile = TileMode.FlipXY;
                        break;
                }
                // Redraws even when the projection is not Tile, although Tile only takes effect in
                // that case.
                DrawBackground(img_preview.Source as BitmapSource);
            }
            TileModeIndex = cb_tiletype.SelectedIndex;
        }

        /// <summary>
        /// Function called when user what update the horizontal offset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_xshift_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The label shows whole millimetres, so 4.6 reads as 5 mm. The stored shift keeps the
            // unrounded value converted to pixels, which the Tile case adds to the tile width.
            lbl_xshiftvalue.Content = Math.Round(tb_xshift.Value).ToString() + " mm";
            HorizontalShift = Utils.ConvertTo(Units.Millimeter, Units.Pixel, tb_xshift.Value);
            // Shifts change only the Tile layout; other projections redraw unchanged.
            DrawBackground(img_preview.Source as BitmapSource);
        }

        /// <summary>
        /// Function called when user what update the vertical offset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_yshift_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Same conversion as the horizontal shift, feeding the tile height.
            lbl_yshiftvalue.Content = Math.Round(tb_yshift.Value).ToString() + " mm";
            VerticalShift = Utils.ConvertTo(Units.Millimeter, Units.Pixel, tb_yshift.Value);
            DrawBackground(img_preview.Source as BitmapSource);
        }

        /// <summary>
        /// Function called when user what update the image rotation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_rotation_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The value goes straight to RotateTransform, so the slider is in degrees. The label
            // rounds it; the stored value does not.
            lbl_rotationvalue.Content = Math.Round(tb_rotation.Value).ToString() + " °";
            BackgroundRotation = tb_rotation.Value;
            DrawBackground(img_preview.Source as BitmapSource);
            
        }

        #endregion Background transformation method
    }
}
