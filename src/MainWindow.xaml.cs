/*
 * Drives the main ribbon window of a card designer. On load it builds the card model, rulers and
 * side panels, reads the stored licence state, fills every label from the CurrentLanguage string
 * array and starts an update check on a background thread. Ribbon and menu handlers then create,
 * copy, delete, reorder, mirror, align and group drawable elements on Card, or open dialogs for
 * files, export, printing and options. Stacking order is kept in two places, Card.Objects and the
 * card area's Children, and after most edits CheckPlans reapplies the always-front and always-back
 * lists and refreshes the element count. IsActivated is set during load and decides whether
 * opening, exporting and several ribbon groups are available, while SetNewCurrentElement enables
 * the buttons that fit each new selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.Windows.Threading;
using System.ComponentModel;
using System.IO;
using System.Windows.Controls.Ribbon;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.Globalization;
using Path = System.Windows.Shapes.Path;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {
        //Version Num
        public const string Version = "4.2";
        //Current card
        public CardObject Card { get; private set; }
        /// <summary>
        /// Built in the Loaded handler from Card, and the same instance is handed to the image,
        /// color and border background panels, so a change made through one panel is seen by the
        /// others.
        /// </summary>
        public CardBackground CardBackground { get; private set; }
        //Ruler
        public Ruler ruler_top;
        /// <summary>
        /// The top and left rulers are created in the Loaded handler, so they are null until then.
        /// They are redrawn on every zoom and scroll change, and their markers are hidden on each
        /// mouse release over the card.
        /// </summary>
        public Ruler ruler_left;
        //Menus
        public TextControl textMenu;
        /// <summary>
        /// The side panels are each built once in the Loaded handler and then reused. ShowLeftMenus
        /// places one of them into left_menu at a time, and LoadLanguage re-localizes all of them
        /// together.
        /// </summary>
        public PictureControl picMenu;
        public ShapeControl shapeMenu;
        public BackgroundImageControl bgControl;
        public BackgroundColorControl bgColorControl;
        public BackgroundBorderControl bgBorderControl;
        //Date timer
        DispatcherTimer tim_date;
        //Serialization
        CardSerialization serializer;
        //Check for updates
        bool showUpdateMessage;
        //The current language
        public String[] CurrentLanguage {get; set;}
        //Background scale
        private Point backgroundScale;
        //Splash screen
        public SplashScreen SplashScreen {get;set;}
        //Activation
        public bool IsActivated { get; set; }
        //Last directory
        private String lastDir = "";
        //Current file
        private String currentFile = "";
        /// <summary>
        /// An empty currentFile makes Save ask for a path first. currentCard is the name shown in
        /// square brackets at the start of the window title, and it is rebuilt into the title
        /// wherever it changes.
        /// </summary>
        private String currentCard = "";
        //Base title
        private String title = "";

        //Update location
        private String updateTarget = "";

        /// <summary>
        /// Only the XAML tree and the background mirror state are set up here. Everything that
        /// needs CurrentLanguage, Card or the named panels waits for the Loaded handler.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // (1,1) means the background is not mirrored. Each mirror click negates one axis, so
            // (1,1) becomes (-1,1) after a horizontal flip and returns to (1,1) after a second
            // one.
            this.backgroundScale = new Point(1d, 1d);
        }

        //Loaded event
        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //Timer configuration
            this.tim_date = new DispatcherTimer();
            // A DispatcherTimer raises Tick on the UI thread, so tim_date_Tick can write the date
            // and clock labels directly without marshalling.
            this.tim_date.Interval = new TimeSpan(1000);
            this.tim_date.Tick += new EventHandler(tim_date_Tick);
            this.tim_date.Start();

            //General Initialization
            this.Card = new CardObject(this);
            // Card has to exist and be wired to the card area and its border rectangle before
            // CardBackground and the side panels are built, because they are given Card or this
            // window.
            this.Card.CardArea = this.bd_card;
            this.Card.CardBorder = this.rec_bgcard;
            // The card is 85 by 56 millimetres. Utils.GetDpiLength turns each side into a pixel
            // length at Card.DPI for CardSize, while MillimeterCardSize keeps the millimetre
            // values.
            this.Card.CardSize = new Point(Utils.GetDpiLength(85d, this.Card.DPI), Utils.GetDpiLength(56d, this.Card.DPI));
            this.Card.MillimeterCardSize = new Point(85d, 56d);
            this.CardBackground = new CardBackground(this.Card);

            //Ruler initialization
            this.ruler_top = new Ruler(this);
            // Each ruler is given this window and placed into its own grid cell.
            // SetNewOrientation(false) turns the second ruler into the vertical one along the left
            // edge.
            this.grid_ruler_top.Children.Add(this.ruler_top);
            this.ruler_left = new Ruler(this);
            this.ruler_left.SetNewOrientation(false);
            this.grid_ruler_left.Children.Add(this.ruler_left);

            // Fills the small square where the two rulers meet with a fixed light blue.
            this.grid_ruler_corner.Background = new SolidColorBrush(Color.FromRgb(235, 244, 255));

            //Left controls initialization
            this.textMenu = new TextControl(this);
            // Every side panel gets the same small left margin and the exact size of left_menu, so
            // any of them can be swapped into that host without changing the layout.
            this.textMenu.Margin = new Thickness(3d, 0d, 0d, 0d);
            this.textMenu.Width = this.left_menu.Width;
            this.textMenu.Height = this.left_menu.Height;
            this.picMenu = new PictureControl(this);
            this.picMenu.Margin = new Thickness(3d, 0d, 0d, 0d);
            this.picMenu.Width = this.left_menu.Width;
            this.picMenu.Height = this.left_menu.Height;
            this.shapeMenu = new ShapeControl(this);
            this.shapeMenu.Margin = new Thickness(3d, 0d, 0d, 0d);
            this.shapeMenu.Width = this.left_menu.Width;
            this.shapeMenu.Height = this.left_menu.Height;

            // The background image panel takes Card and CardBackground through properties, whereas
            // the color and border panels take CardBackground through their constructors.
            this.bgControl = new BackgroundImageControl(this);
            this.bgControl.Margin = new Thickness(3d, 0d, 0d, 0d);
            this.bgControl.Width = this.left_menu.Width;
            this.bgControl.Height = this.left_menu.Height;
            this.bgControl.Card = this.Card;
            this.bgControl.CardBackground = CardBackground;

            this.bgColorControl = new BackgroundColorControl(this, CardBackground);
            this.bgColorControl.Margin = new Thickness(3d, 0d, 0d, 0d);
            this.bgColorControl.Width = this.left_menu.Width;
            this.bgColorControl.Height = this.left_menu.Height;
            this.bgControl.CardBackground = CardBackground;


            this.bgBorderControl = new BackgroundBorderControl(this, CardBackground);
            this.bgBorderControl.Margin = new Thickness(3d, 0d, 0d, 0d);
            this.bgBorderControl.Width = this.left_menu.Width;
            this.bgBorderControl.Height = this.left_menu.Height;
            this.bgBorderControl.CardBackground = CardBackground;
            // Refreshes the border panel's inputs from the shared background right after it has
            // been wired to it, before it is first shown.
            this.bgBorderControl.UpdateControls();


            //Initialization
            ShowLeftMenus(this.bgControl);

            //Initialization Title
            this.title = Utils.ProjectName();

            // The licence level is stored encrypted in the user settings. It is decrypted and
            // compared with two known names: either match sets IsActivated and adds that level's
            // label to the base title. Any other value, and any exception while reading or
            // decrypting, falls back to the free level, writes that level back encrypted and saves
            // the settings, so the next start reads a value it recognizes.
            try
            {
                //Check registred version
                if (Utils.DecryptString(Properties.Settings.Default.totalVersion) == "FullVersion")
                {
                    this.IsActivated = true;
                    this.title = this.title + " - " + this.CurrentLanguage[297];
                }
                else if (Utils.DecryptString(Properties.Settings.Default.totalVersion) == "ProPlusVersion")
                {
                    this.IsActivated = true;
                    this.title = this.title + " - " + this.CurrentLanguage[298];
                }
                else
                {
                    // An unrecognized stored value is overwritten with the encrypted free level
                    // here, rather than left in place.
                    this.IsActivated = false;
                    Properties.Settings.Default.totalVersion = Utils.EncryptString("FreeVersion");
                    Properties.Settings.Default.Save();
                    this.title = this.title + " - " + this.CurrentLanguage[1];
                }
            }
            catch
            {
                // Same result as the else branch: a failure during the check is treated as the
                // free level.
                this.IsActivated = false;
                Properties.Settings.Default.totalVersion = Utils.EncryptString("FreeVersion");
                Properties.Settings.Default.Save();
                this.title = this.title + " - " + this.CurrentLanguage[1];
            }

            //Check for updates
            Thread t = new Thread(CheckUpdate);
            // The update check runs on its own thread so the network test and the start of the
            // download do not hold up the rest of loading. showUpdateMessage is still false here,
            // so this automatic check reports nothing when the program is up to date or when the
            // check fails.
            t.Start();

            //Serializations configuration
            this.serializer = new CardSerialization(this);

            //UI Language configuration
            this.LoadUILanguage();
            
            //End, close splash
            this.SplashScreen.Hide();
            // Loading finishes by hiding the splash screen and giving the new card its default
            // name from the language table, which becomes the bracketed part of the title.
            this.currentCard = this.CurrentLanguage[351];
            this.Title = "[" + this.currentCard + "] - " + this.title;
        }

        //Check for update function
        private void CheckUpdate()
        {
            // Runs on a worker thread. Any exception while testing the connection, creating the
            // folder or starting the download ends the check silently, whatever showUpdateMessage
            // says.
            try
            {
                if (Utils.IsConnected())
                {
                    WebClient wb = new WebClient();

                    // The update description is downloaded into an ECC4 folder under the user's
                    // local application data, and the folder is created first if needed because
                    // the download writes a file inside it.
                    updateTarget = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ECC4";
                    if (!Directory.Exists(updateTarget))
                    {
                        Directory.CreateDirectory(updateTarget);
                    }

                    wb.DownloadFileCompleted += new AsyncCompletedEventHandler(wb_DownloadFileCompleted);
                    // DownloadFileAsync returns at once and the worker thread then ends. The
                    // comparison happens later in wb_DownloadFileCompleted, which reads the same
                    // update.xml path built from updateTarget.
                    wb.DownloadFileAsync(new Uri("http://www.cardsoftware.example/files/update_file.xml"), updateTarget + "\\update.xml");
                }
            }
            catch
            {
                return;
            }
        }

        //Download file completed, load current file and compare
        private void wb_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // A failed download is rethrown here, so download errors and errors while parsing the
            // file both reach the catch below and share one message.
            try
            {
                if (e.Error != null)
                {
                    throw e.Error;
                }

                Updating updating = new Updating();
                updating.LoadUpdateFile(this.updateTarget + "\\update.xml");
                // Any difference between the two version strings opens the update form, not only a
                // higher remote number; for example a local "4.2" against a remote "4.1" still
                // counts as different.
                if (Version != updating.Content.Version)
                {
                    // The completion handler is not guaranteed to run on the UI thread, so the
                    // modal update form is created and shown through the window's Dispatcher, and
                    // Invoke waits until the form has closed.
                    this.Dispatcher.Invoke(new Action<Updating>(ShowUpdateForm), updating);
                }
                else if (this.showUpdateMessage)
                {
                    // The up-to-date notice only appears when the check was started from the
                    // ribbon button, and the flag is cleared afterwards so that one request gives
                    // one message.
                    MessageBox.Show(this.CurrentLanguage[370], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Information);
                    this.showUpdateMessage = false;
                }
            }
            catch (Exception ex)
            {
                // The error text is prefixed with a localized lead-in and, as with the success
                // notice, is only shown for a manual check.
                if (this.showUpdateMessage)
                {
                    MessageBox.Show(this.CurrentLanguage[261] + ex.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
                    this.showUpdateMessage = false;
                }
            }
        }

        //Download completed, call this function
        private void ShowUpdateForm(Updating updating)
        {
            // Called through the Dispatcher from the download handler. The form receives the
            // parsed update data and is shown modally over this window.
            UpdateForm form = new UpdateForm(this, updating);
            form.ShowDialog();
        }

        //UI Language Loader
        public void LoadUILanguage() {
            //1 - Home page Ribbon
            //Title
            this.Title = "[" + this.currentCard + "] - " + this.title;
            //Open
            this.mnu_open.Header = this.CurrentLanguage[3];
            //Add
            this.rib_tab_add.Header = this.CurrentLanguage[14];
            // Each ribbon caption is read from CurrentLanguage by a fixed index, so the array must
            // reach at least index 391 here; with fewer entries this method throws partway
            // through. Some indices are shared, for example 132 labels both the background tab and
            // two groups. The method is called once at load and again through LoadLanguage, and
            // each call rewrites every caption from scratch.
            this.rib_tab_add_group_add.Header = this.CurrentLanguage[15];
            //Add Text
            this.bt_add_text.Label = this.CurrentLanguage[16];
            this.lbl_texthour.Content = this.CurrentLanguage[26];
            this.bt_add_picture.Label = this.CurrentLanguage[40];
            this.bt_add_clipart.Label = this.CurrentLanguage[353];
            this.lbl_textdate.Content = this.CurrentLanguage[64];
            this.lbl_textentities.Content = this.CurrentLanguage[67];
            //Plans
            this.rib_tab_add_group_plans.Header = this.CurrentLanguage[68];
            //To Front
            this.bt_plans_tofront.Label = this.CurrentLanguage[69];
            //Always to front
            this.bt_plans_alwaystofront.Label = this.CurrentLanguage[70];
            //To Back
            this.bt_plans_toback.Label = this.CurrentLanguage[71];
            //Always to back
            this.bt_plans_alwaystoback.Label = this.CurrentLanguage[72];
            //Forward
            this.bt_plans_forward.Label = this.CurrentLanguage[73];
            //Backward
            this.bt_plans_backward.Label = this.CurrentLanguage[74];
            //Save
            this.mnu_save.Header = this.CurrentLanguage[85];
            //Save, Save
            this.mnu_save_save.Header = this.CurrentLanguage[86];
            //Save, Save as
            this.mnu_save_saveas.Header = this.CurrentLanguage[87];
            //Save, Export
            this.mnu_save_export.Header = this.CurrentLanguage[88];
            //Preview
            this.mnu_preview.Header = this.CurrentLanguage[89];
            //Print
            this.mnu_print.Header = this.CurrentLanguage[90];
            //Exit
            this.mnu_exit.Header = this.CurrentLanguage[91];
            //Message
            this.lbl_message.Content = this.CurrentLanguage[66];
            //Shapes
            this.rib_tab_shapes.Header = this.CurrentLanguage[92];
            //Shape, Common
            this.rib_tab_shapes_group_common.Header = this.CurrentLanguage[93];
            //Shape, Rectangle
            this.bt_shapes_rectangle.Label = this.CurrentLanguage[94];
            //Delete
            this.bt_add_delete.Label = this.CurrentLanguage[95];
            //Shape Ellipse
            this.bt_shapes_ellipse.Label = this.CurrentLanguage[112];
            //Shape Polygon
            this.bt_shapes_polygon.Label = this.CurrentLanguage[117];
            //Shape Arrow
            this.bt_shapes_arrow.Label = this.CurrentLanguage[130];
            //Shape Chip
            this.bt_shapes_chip.Label = this.CurrentLanguage[131];
            //Background
            this.rib_tab_background.Header = this.CurrentLanguage[132];
            // The background tab and its card group share one string.
            this.rib_tab_background_group_card.Header = this.CurrentLanguage[132];
            //About
            this.rib_tab_help_group_about.Header = this.CurrentLanguage[133];
            this.bt_help_about.Label = this.CurrentLanguage[134];
            //Background, Picture
            this.bt_bg_picture.Label = this.CurrentLanguage[140];
            this.rib_tab_background_group_fond.Header = this.CurrentLanguage[138];
            //Add Copy
            this.bt_add_copy.Label = this.CurrentLanguage[158];
            //Shape chevron
            this.bt_shapes_chevron.Label = this.CurrentLanguage[159];
            //Zoom
            this.lbl_zoom.Content = this.CurrentLanguage[168];
            //Options
            this.rib_tab_options.Header = this.CurrentLanguage[163];
            // The options tab and its only group share one caption.
            this.rib_tab_options_group_options.Header = this.CurrentLanguage[163];
            this.bt_options_options.Label = this.CurrentLanguage[164];
            this.bt_options_cardsize.Label = this.CurrentLanguage[171];
            //Options, Removal
            this.rib_tab_options_group_removal.Header = this.CurrentLanguage[187];
            // The four removal buttons use four consecutive strings; their confirmation prompts
            // come from the next four indices in the removal handlers.
            this.bt_options_removetextes.Label = this.CurrentLanguage[188];
            this.bt_options_removepictures.Label = this.CurrentLanguage[189];
            this.bt_options_removeshapes.Label = this.CurrentLanguage[190];
            this.bt_options_clearcard.Label = this.CurrentLanguage[191];
            //Undo-Redo
            this.bt_undo.Content = this.CurrentLanguage[198];
            this.bt_redo.Content = this.CurrentLanguage[199];
            //Activation
            this.rib_tab_help_group_activate.Header = this.CurrentLanguage[201];
            // The group header and the button use neighbouring strings, with the group taking the
            // higher index.
            this.bt_help_activate.Label = this.CurrentLanguage[200];
            //Transforms
            this.rib_tab_transforms.Header = this.CurrentLanguage[207];
            this.rib_tab_transforms_group_transforms.Header = this.CurrentLanguage[207];
            this.bt_transforms_hsymmetry.Label = this.CurrentLanguage[208];
            this.bt_transforms_vsymmetry.Label = this.CurrentLanguage[209];
            this.rib_tab_transforms_group_position.Header = this.CurrentLanguage[210];
            this.bt_transforms_hcenter.Label = this.CurrentLanguage[211];
            this.bt_transforms_vcenter.Label = this.CurrentLanguage[212];
            //Groups
            this.rib_tab_add_group_groups.Header = this.CurrentLanguage[214];
            this.bt_groups_create.Label = this.CurrentLanguage[215];
            //Shapes Complex
            this.rib_tab_shapes_group_complex.Header = this.CurrentLanguage[217];
            this.bt_shapes_etiquette.Label = this.CurrentLanguage[218];
            this.bt_shapes_arccercle.Label = this.CurrentLanguage[219];
            this.bt_shapes_hardpolygons.Label = this.CurrentLanguage[229];
            this.bt_shapes_texttoshape.Label = this.CurrentLanguage[252];
            this.bt_shapes_tiret.Label = this.CurrentLanguage[254];
            //Help
            this.rib_tab_help.Header = this.CurrentLanguage[255];
            this.bt_help_siteweb.Label = this.CurrentLanguage[266];
            this.bt_help_support.Label = this.CurrentLanguage[267];
            this.bt_help_avis.Label = this.CurrentLanguage[268];
            //Components
            this.rib_tab_components.Header = this.CurrentLanguage[271];
            // The tools tab and its first group share one caption.
            this.rib_tab_tools.Header = this.CurrentLanguage[272];
            this.bt_groups_add.Label = this.CurrentLanguage[273];
            this.bt_groups_remove.Label = this.CurrentLanguage[274];
            this.bt_groups_delete.Label = this.CurrentLanguage[216];
            this.bt_export_pdf.Header = this.CurrentLanguage[277];
            this.bt_add_uielement.Label = this.CurrentLanguage[278];
            this.bt_options_grid.Label = this.CurrentLanguage[280];
            this.rib_tab_components_group_texts.Header = this.CurrentLanguage[281];
            this.bt_components_copyright.Label = this.CurrentLanguage[282];
            this.rib_tab_transforms_group_alignment.Header = this.CurrentLanguage[283];
            this.bt_transforms_alignx.Label = this.CurrentLanguage[284];
            this.bt_transforms_aligny.Label = this.CurrentLanguage[285];
            this.bt_components_mail.Label = this.CurrentLanguage[286];
            this.bt_components_char.Label = this.CurrentLanguage[288];
            this.rib_tab_tools_group_ecc.Header = this.CurrentLanguage[272];
            this.rib_tab_tools_group_system.Header = this.CurrentLanguage[290];
            this.bt_tools_convert.Label = this.CurrentLanguage[291];
            this.bt_tools_calc.Label = this.CurrentLanguage[292];
            this.bt_transforms_customposition.Label = this.CurrentLanguage[299];
            this.rib_tab_transforms_group_size.Header = this.CurrentLanguage[307];
            this.bt_transforms_customsize.Label = this.CurrentLanguage[308];
            //Print
            this.rib_tab_print.Header = this.CurrentLanguage[314];
            this.rib_tab_print_config.Header = this.CurrentLanguage[315];
            this.bt_print_configuration.Label = this.CurrentLanguage[316];
            this.bt_print_sheets.Label = this.CurrentLanguage[317];
            this.bt_print_rectoverso.Label = this.CurrentLanguage[318];
            this.bt_options_showrecto.Label = this.CurrentLanguage[321];
            this.bt_options_showverso.Label = this.CurrentLanguage[322];
            // Like the two headers above, this header is reset on every call before the trial
            // block appends to it.
            this.rib_tab_components_group_card.Header = this.CurrentLanguage[132];
            this.bt_transforms_htilt.Label = this.CurrentLanguage[323];
            this.bt_transforms_vtilt.Label = this.CurrentLanguage[324];
            this.bt_options_updates.Label = this.CurrentLanguage[371];
            this.bt_tools_loup.Label = this.CurrentLanguage[372];
            this.bt_help_uninstall.Label = this.CurrentLanguage[373];
            this.bt_bg_color.Label = this.CurrentLanguage[387];
            this.bt_bg_border.Label = this.CurrentLanguage[389];
            this.bt_help_moretemplates.Label = this.CurrentLanguage[390];
            this.bt_help_morecliparts.Label = this.CurrentLanguage[391];

            //If trial version
            if (!this.IsActivated)
            {
                // With IsActivated false, three groups get a suffix string appended to their
                // caption and are disabled. The headers were all reassigned earlier in this same
                // call, so calling the method again adds the suffix once and not twice.
                // IsActivated must already be set when this runs, which is why the Loaded handler
                // calls this only after the licence check.
                this.rib_tab_add_group_groups.Header += CurrentLanguage[312];
                this.rib_tab_add_group_groups.IsEnabled = false;
                this.rib_tab_shapes_group_complex.Header += CurrentLanguage[312];
                this.rib_tab_shapes_group_complex.IsEnabled = false;
                this.rib_tab_components_group_card.Header += CurrentLanguage[312];
                this.rib_tab_components_group_card.IsEnabled = false;
            }
        }

        //Language loader function
        public void LoadLanguage()
        {
            // The side panels are re-localized first and the ribbon and title last, through the
            // same LoadUILanguage used at start-up.
            this.textMenu.LoadLanguage();
            this.picMenu.LoadLanguage();
            this.shapeMenu.LoadLanguage();
            this.bgControl.LoadLanguage();
            this.bgColorControl.LoadLanguage();
            this.bgBorderControl.LoadLanguage();
            this.LoadUILanguage();
        }

        //Closing event
        private void RibbonWindow_Closing(object sender, CancelEventArgs e)
        {
            // The close request becomes a yes/no question; answering No sets Cancel, so the window
            // stays open and Closed does not follow.
            if (MessageBox.Show(this.CurrentLanguage[13], Utils.ProjectName(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }

        //Closed event
        private void RibbonWindow_Closed(object sender, EventArgs e)
        {
            // After the window has closed, the free level opens an activation splash window, while
            // activated use only closes the start-up splash screen held in SplashScreen.
            if (!this.IsActivated)
            {
                SplashActivation splash = new SplashActivation(this);
                splash.Show();
            }
            else
            {
                this.SplashScreen.Close();
            }
        }

        //Am general keydown event
        private void RibbonWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //If an element is selected
            if (this.Card.CurrentElement != null)
            {
                //Move element
                switch (e.Key)
                {
                    // A tunneling handler on the whole window, so it sees keys before the focused
                    // control, and Handled is not set, so that control still gets them too.
                    // Nothing happens without a current element. Delete removes the element and
                    // then refreshes the count and stacking.
                    case Key.Delete: //Suppress
                        this.Card.CurrentElement.Delete();
                        this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
                        this.CheckPlans();
                        break;
                    case Key.Left: //Left
                        // Each arrow key moves the element by exactly one unit of its Location in
                        // that direction; other keys are ignored.
                        this.Card.CurrentElement.Location = new Point(this.Card.CurrentElement.Location.X - 1d, this.Card.CurrentElement.Location.Y);
                        break;
                    case Key.Right: //Right
                        this.Card.CurrentElement.Location = new Point(this.Card.CurrentElement.Location.X + 1d, this.Card.CurrentElement.Location.Y);
                        break;
                    case Key.Up: //Up
                        this.Card.CurrentElement.Location = new Point(this.Card.CurrentElement.Location.X, this.Card.CurrentElement.Location.Y - 1d);
                        break;
                    case Key.Down: //Down
                        this.Card.CurrentElement.Location = new Point(this.Card.CurrentElement.Location.X, this.Card.CurrentElement.Location.Y + 1d);
                        break;
                }
            }
        }

        //Open event
        private void mnu_open_open_Click(object sender, RoutedEventArgs e)
        {
            // Opening a saved card is refused with a message unless the program is activated.
            if (this.IsActivated)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                // The dialog starts in the user's documents folder until a file has been opened,
                // and after that in the folder of the last opened file.
                if (lastDir == "")
                {
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    dialog.InitialDirectory = lastDir;
                }
                // CurrentLanguage[349] holds the card file filter and is used by open, save and
                // save as alike.
                dialog.Filter = this.CurrentLanguage[349];

                if (dialog.ShowDialog().Value)
                {
                    // The folder is the full path with the bare file name cut off the end; for a
                    // path ending in "\cards\a.card" with SafeFileName "a.card", lastDir keeps
                    // everything up to and including "\cards\".
                    lastDir = dialog.FileName.Substring(0, dialog.FileName.Length - dialog.SafeFileName.Length);
                    this.serializer.LoadCard(dialog.FileName);
                    this.currentFile = dialog.FileName;

                    FileInfo info = new FileInfo(dialog.FileName);
                    // FileInfo.Name keeps the extension, so the title shows the full file name.
                    this.currentCard = info.Name;
                    this.Title = "[" + this.currentCard + "] - " + this.title;
                }
            }
            else
            {
                MessageBox.Show(this.CurrentLanguage[377], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //Save event
        private void mnu_save_save_Click(object sender, RoutedEventArgs e)
        {
            // With no file yet, Save behaves like Save as; otherwise it writes straight over
            // currentFile without asking. Unlike opening, saving changes neither the title nor
            // lastDir.
            if (this.currentFile == "")
            {
                SaveFileDialog dialog = new SaveFileDialog();
                if (lastDir == "")
                {
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    dialog.InitialDirectory = lastDir;
                }
                dialog.Filter = this.CurrentLanguage[349];

                if (dialog.ShowDialog().Value)
                {
                    this.serializer.SaveCard(dialog.FileName);
                    this.currentFile = dialog.FileName;
                }
            }
            else
            {
                // Overwrites the file last opened or saved without showing a dialog.
                this.serializer.SaveCard(this.currentFile);
            }
        }

        //Save as event
        private void mnu_save_saveas_Click(object sender, RoutedEventArgs e)
        {
            // Always prompts and then makes the chosen path the target for later Save clicks.
            // Saving is not limited to activated use.
            SaveFileDialog dialog = new SaveFileDialog();
            if (lastDir == "")
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                dialog.InitialDirectory = lastDir;
            }
            dialog.Filter = this.CurrentLanguage[349];

            if (dialog.ShowDialog().Value)
            {
                this.serializer.SaveCard(dialog.FileName);
                this.currentFile = dialog.FileName;
            }
        }

        //Export event
        private void mnu_save_export_Click(object sender, RoutedEventArgs e)
        {
            // Image export is refused with a message unless the program is activated.
            if (this.IsActivated)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                if (lastDir == "")
                {
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    dialog.InitialDirectory = lastDir;
                }
                // The same image filter string is used for export here and for picture import.
                dialog.Filter = this.CurrentLanguage[153];

                try
                {
                    if (dialog.ShowDialog().Value)
                    {
                        // FilterIndex starts at 1 and follows the order of the entries in the
                        // filter string, so entries one to six must be PNG, BMP, GIF, JPEG, TIFF
                        // and Windows Media Photo in that order. Each case renders the card afresh
                        // and writes one frame to a newly created or truncated file.
                        switch (dialog.FilterIndex)
                        {
                            case 1:
                                PngBitmapEncoder pngenc = new PngBitmapEncoder();
                                pngenc.Frames.Add(BitmapFrame.Create(Card.RenderToBitmap()));
                                using (FileStream stream = File.Create(dialog.FileName)) pngenc.Save(stream);
                                break;
                            case 2:
                                BmpBitmapEncoder bmpenc = new BmpBitmapEncoder();
                                bmpenc.Frames.Add(BitmapFrame.Create(Card.RenderToBitmap()));
                                using (FileStream stream = File.Create(dialog.FileName)) bmpenc.Save(stream);
                                break;
                            case 3:
                                GifBitmapEncoder gifenc = new GifBitmapEncoder();
                                gifenc.Frames.Add(BitmapFrame.Create(Card.RenderToBitmap()));
                                using (FileStream stream = File.Create(dialog.FileName)) gifenc.Save(stream);
                                break;
                            case 4:
                                JpegBitmapEncoder jpgenc = new JpegBitmapEncoder();
                                jpgenc.Frames.Add(BitmapFrame.Create(Card.RenderToBitmap()));
                                using (FileStream stream = File.Create(dialog.FileName)) jpgenc.Save(stream);
                                break;
                            case 5:
                                TiffBitmapEncoder tifenc = new TiffBitmapEncoder();
                                tifenc.Frames.Add(BitmapFrame.Create(Card.RenderToBitmap()));
                                using (FileStream stream = File.Create(dialog.FileName)) tifenc.Save(stream);
                                break;
                            case 6:
                                WmpBitmapEncoder wmpenc = new WmpBitmapEncoder();
                                wmpenc.Frames.Add(BitmapFrame.Create(Card.RenderToBitmap()));
                                using (FileStream stream = File.Create(dialog.FileName)) wmpenc.Save(stream);
                                break;
                            // An index outside 1 to 6 writes nothing and shows no message.
                            default:
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, from the dialog, the rendering or the file write, is reported
                    // with a localized lead-in followed by the exception text.
                    MessageBox.Show(this.CurrentLanguage[350] + Environment.NewLine + Environment.NewLine + ex.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this.CurrentLanguage[378], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //Preview event
        private void mnu_preview_Click(object sender, RoutedEventArgs e)
        {
            // Preview and print both open modal dialogs that are given this window.
            Preview preview = new Preview(this);
            preview.ShowDialog();
        }

        //Print event
        private void mnu_print_Click(object sender, RoutedEventArgs e)
        {
            Print print = new Print(this);
            print.ShowDialog();
        }

        //Exit event
        private void mnu_exit_Click(object sender, RoutedEventArgs e)
        {
            // Close goes through RibbonWindow_Closing, so exiting from the menu also asks for
            // confirmation.
            this.Close();
        }

        //Add text event
        private void bt_add_text_Click(object sender, RoutedEventArgs e)
        {
            // The card is passed to the constructor, and the new element is not added anywhere
            // else here; the count label and CheckPlans are updated right after it is created.
            TextElement element = new TextElement(this.Card);
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Add picture event
        private void bt_add_picture_Click(object sender, RoutedEventArgs e)
        {
            // The picture dialog starts in the user's Pictures folder and uses the image filter
            // string.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            dialog.Filter = this.CurrentLanguage[153];

            if (dialog.ShowDialog().Value)
            {
                // The image is loaded from the file URI, and its extension, for example ".png", is
                // stored on the element alongside it.
                BitmapImage image = new BitmapImage(new Uri(dialog.FileName));
                PictureElement picture = new PictureElement(this.Card, image);
                FileInfo info = new FileInfo(dialog.FileName);
                picture.BackgroundImageExtension = info.Extension;
                this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
                this.CheckPlans();
            }
        }

        //Add clipart event
        private void bt_add_clipart_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // The entry assembly's location is the executable's full path, so Parent is the
            // program folder and the dialog opens in its data\Cliparts subfolder.
            String location = System.Reflection.Assembly.GetEntryAssembly().Location;
            DirectoryInfo info = new DirectoryInfo(location);
            dialog.InitialDirectory = info.Parent.FullName + "\\data\\Cliparts\\";
            dialog.Filter = this.CurrentLanguage[354];

            if (dialog.ShowDialog().Value)
            {
                BitmapImage image = new BitmapImage(new Uri(dialog.FileName));
                PictureElement picture = new PictureElement(this.Card, image);
                FileInfo finfo = new FileInfo(dialog.FileName);
                picture.BackgroundImageExtension = finfo.Extension;
                // Clipart is shrunk to a third of its size on each axis, so a 300 by 150 image
                // becomes 100 by 50. CheckPlans then also refreshes the count label.
                picture.SetNewSize(new Point(picture.GetSize().X / 3d, picture.GetSize().Y / 3d));
                this.CheckPlans();
            }
        }

        //Delete element
        private void bt_add_delete_Click(object sender, RoutedEventArgs e)
        {
            // Deleting needs a selection; the count and stacking are refreshed after removal.
            if (this.Card.CurrentElement != null)
            {
                this.Card.CurrentElement.Delete();
                this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
                this.CheckPlans();
            }
        }

        //Copy event
        private void bt_add_copy_Click(object sender, RoutedEventArgs e)
        {
            // The typed selections are checked in the order text, picture, shape. For the matching
            // kind a new element of that kind is created on the card, SetCopy fills it from the
            // original, and it becomes the selection. If none of the three matches, nothing is
            // copied, but the count and stacking are still refreshed.
            if (this.Card.CurrentTextElement != null)
            {
                TextElement element = this.Card.CurrentTextElement;
                TextElement newElement = new TextElement(this.Card);
                element.SetCopy(newElement);
                this.Card.CurrentElement = newElement;
            }
            else if (this.Card.CurrentPictureElement != null)
            {
                PictureElement picture = this.Card.CurrentPictureElement;
                PictureElement newPicture = new PictureElement(this.Card, picture.Image);
                picture.SetCopy(newPicture);
                this.Card.CurrentElement = newPicture;
            }
            else if (this.Card.CurrentShapeElement != null)
            {
                ShapeElement shape = this.Card.CurrentShapeElement;
                ShapeElement newShape = new ShapeElement(this.Card, shape.GetShapeType(), shape.GetShapeType());
                shape.SetCopy(newShape);
                this.Card.CurrentElement = newShape;
            }
            // Runs whether or not anything was copied.
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Plans : To front
        private void bt_plans_tofront_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selection to the top of its own list through BringElementToFront, then
            // CheckPlans puts always-front and always-back elements back in their places.
            if (this.Card.CurrentElement != null)
            {
                this.BringElementToFront(this.Card.CurrentElement);
                this.CheckPlans();
            }
        }

        //Plans : To back
        private void bt_plans_toback_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selection to the bottom of its own list through SendElementToBack, then
            // CheckPlans reapplies the pinned elements.
            if (this.Card.CurrentElement != null)
            {
                this.SendElementToBack(this.Card.CurrentElement);
                this.CheckPlans();
            }
        }

        //Plans : Forward
        private void bt_plans_forward_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // An element that belongs to no group is moved one step up in two places,
                // Card.Objects and the card area's Children, each only when it is not already last
                // there. The two indices are worked out separately because Children can also hold
                // the card's border rectangle.
                if (this.Card.CurrentElement.GroupParent == null)
                {
                    //WPFObject moving
                    int index = this.Card.Objects.IndexOf(this.Card.CurrentElement);
                    // For example with three objects and the selection at index 1, it is removed
                    // and reinserted at index 2; at index 2 nothing changes.
                    if (index + 1 < this.Card.Objects.Count)
                    {
                        this.Card.Objects.Remove(this.Card.CurrentElement);
                        this.Card.Objects.Insert(index + 1, this.Card.CurrentElement);
                    }
                    //UI Moving
                    int uiIndex = this.Card.CardArea.Children.IndexOf(this.Card.CurrentElement.Element);
                    if (uiIndex + 1 < this.Card.CardArea.Children.Count)
                    {
                        this.Card.CardArea.Children.Remove(this.Card.CurrentElement.Element);
                        this.Card.CardArea.Children.Insert(uiIndex + 1, this.Card.CurrentElement.Element);
                    }
                }
                else
                {
                    // An element inside a group only moves among its group's children;
                    // Card.Objects is left as it is.
                    int uiIndex = this.Card.CurrentElement.GroupParent.Element.Children.IndexOf(this.Card.CurrentElement.Element);
                    if (uiIndex + 1 < this.Card.CurrentElement.GroupParent.Element.Children.Count)
                    {
                        this.Card.CurrentElement.GroupParent.Element.Children.Remove(this.Card.CurrentElement.Element);
                        this.Card.CurrentElement.GroupParent.Element.Children.Insert(uiIndex + 1, this.Card.CurrentElement.Element);
                    }
                }
                
                // CheckPlans runs afterwards, so a step forward cannot lift an element over an
                // always-front element.
                this.CheckPlans();
            }
        }

        //Plans : Backward
        private void bt_plans_backward_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                if (this.Card.CurrentElement.GroupParent == null)
                {
                    //WPFObject moving
                    int index = this.Card.Objects.IndexOf(this.Card.CurrentElement);
                    // Mirrors the forward step: the element moves one place down in each list
                    // unless it is already at index 0 there.
                    if (index - 1 >= 0)
                    {
                        this.Card.Objects.Remove(this.Card.CurrentElement);
                        this.Card.Objects.Insert(index - 1, this.Card.CurrentElement);
                    }
                    //UI Moving
                    int uiIndex = this.Card.CardArea.Children.IndexOf(this.Card.CurrentElement.Element);
                    if (uiIndex - 1 >= 0)
                    {
                        this.Card.CardArea.Children.Remove(this.Card.CurrentElement.Element);
                        this.Card.CardArea.Children.Insert(uiIndex - 1, this.Card.CurrentElement.Element);
                    }
                }
                else
                {
                    int uiIndex = this.Card.CurrentElement.GroupParent.Element.Children.IndexOf(this.Card.CurrentElement.Element);
                    if (uiIndex - 1 >= 0)
                    {
                        this.Card.CurrentElement.GroupParent.Element.Children.Remove(this.Card.CurrentElement.Element);
                        this.Card.CurrentElement.GroupParent.Element.Children.Insert(uiIndex - 1, this.Card.CurrentElement.Element);
                    }
                }

                this.CheckPlans();
            }
        }

        //Plans : Always to front
        private void bt_plans_alwaystofront_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // The model flag follows the toggle button's new checked state. Pinning to the
                // front also clears any back pin, both on the element and on the other toggle, so
                // an element sits in at most one of the two lists.
                this.Card.CurrentElement.AlwaysToFront = this.bt_plans_alwaystofront.IsChecked.Value;
                if (this.Card.CurrentElement.AlwaysToFront)
                {
                    this.Card.FrontObjects.Add(this.Card.CurrentElement);
                    this.Card.CurrentElement.AlwaysToBack = false;
                    this.bt_plans_alwaystoback.IsChecked = false;
                    this.Card.BackObjects.Remove(this.Card.CurrentElement);
                }
                else
                {
                    // Unchecking only removes the element from the front list; it keeps its
                    // current place in the stack.
                    this.Card.FrontObjects.Remove(this.Card.CurrentElement);
                }

                this.CheckPlans();
            }
        }

        //Plans : Always to back
        private void bt_plans_alwaystoback_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // The same rule as the front pin with the two lists swapped.
                this.Card.CurrentElement.AlwaysToBack = this.bt_plans_alwaystoback.IsChecked.Value;
                if (this.Card.CurrentElement.AlwaysToBack)
                {
                    this.Card.BackObjects.Add(this.Card.CurrentElement);
                    this.Card.CurrentElement.AlwaysToFront = false;
                    this.bt_plans_alwaystofront.IsChecked = false;
                    this.Card.FrontObjects.Remove(this.Card.CurrentElement);
                }
                else
                {
                    this.Card.BackObjects.Remove(this.Card.CurrentElement);
                }

                this.CheckPlans();
            }
        }

        //Refresh plans
        public void CheckPlans()
        {
            //Always to front
            for (int i = 0; i < this.Card.FrontObjects.Count; i++)
            {
                // The front list is applied first. Each element is moved to the top in list order,
                // so the last entry in FrontObjects ends up highest.
                this.BringElementToFront(this.Card.FrontObjects[i]);
            }

            //Always to back
            for (int i = 0; i < this.Card.BackObjects.Count; i++)
            {
                // Each back element is inserted at index 0 in list order, so the last entry in
                // BackObjects ends up lowest.
                this.SendElementToBack(this.Card.BackObjects[i]);
            }
            
            //The card must be beginning on 0
            this.Card.CardArea.Children.Remove(this.rec_bgcard);
            // The border rectangle is taken out and appended again, so it ends up as the last
            // child of the card area after any reordering above. The method then refreshes the
            // count label, which is why callers can rely on it for that as well.
            this.Card.CardArea.Children.Add(this.rec_bgcard);

            //diplay objects count
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
        }

        //Bring an objet to front
        private void BringElementToFront(DrawableObject obj)
        {
            // An ungrouped element is moved to the end of both Card.Objects and the card area's
            // Children so that the two orders stay aligned. A grouped element is only moved to the
            // end of its group's children.
            if (obj.GroupParent == null)
            {
                //WPFObject moving
                this.Card.Objects.Remove(obj);
                this.Card.Objects.Add(obj);
                //UI Moving
                this.Card.CardArea.Children.Remove(obj.Element);
                this.Card.CardArea.Children.Add(obj.Element);
            }
            else
            {
                //UI Moving only
                obj.GroupParent.Element.Children.Remove(obj.Element);
                obj.GroupParent.Element.Children.Add(obj.Element);
            }
        }

        //Send element to back
        private void SendElementToBack(DrawableObject obj)
        {
            // The bottom counterpart of BringElementToFront: it inserts at index 0 in the same
            // lists that method appends to.
            if (obj.GroupParent == null)
            {
                //WPFObject moving
                this.Card.Objects.Remove(obj);
                this.Card.Objects.Insert(0, obj);
                //UI Moving
                this.Card.CardArea.Children.Remove(obj.Element);
                this.Card.CardArea.Children.Insert(0, obj.Element);
            }
            else
            {
                //UI Moving only
                obj.GroupParent.Element.Children.Remove(obj.Element);
                obj.GroupParent.Element.Children.Insert(0, obj.Element);
            }
        }

        //Group creation
        private void bt_groups_create_Click(object sender, RoutedEventArgs e)
        {
            // Creating the group object is the whole action; what becomes of the new group is left
            // to its constructor and the card.
            new GroupObject(this.Card);
        }

        //Add new element to group
        private void bt_groups_add_Click(object sender, RoutedEventArgs e)
        {
            //Selection configuration
            if (this.Card.CurrentElement != null && !this.Card.IsSelectingGroup)
            {
                //We opacity all objects
                foreach (DrawableObject obj in this.Card.Objects)
                {
                    // Enters a group-picking mode. Every object except groups is dimmed to a ninth
                    // of its opacity, so only groups stand out as targets. The ribbon and the side
                    // panel stay disabled until something calls SetSelectionStatus(true).
                    if (obj.GetType() != typeof(GroupObject))
                    {
                        obj.Element.Opacity /= 9d;
                    }
                }

                //Disable all
                this.SetSelectionStatus(false);
                //Enabele group method only
                this.Card.IsSelectingGroup = true;
                // The card records which element is being added and, as a pointer position, the
                // element's centre: Location plus half its rendered size. An element at (10, 20)
                // with a 100 by 40 size gives (60, 40).
                this.Card.SelectingObject = this.Card.CurrentElement;
                this.Card.SelectedGroupMousePosition = new Point(
                    this.Card.CurrentElement.Location.X + (this.Card.CurrentElement.Element.RenderSize.Width / 2),
                    this.Card.CurrentElement.Location.Y + (this.Card.CurrentElement.Element.RenderSize.Height / 2));
            }
        }

        //Remove from a group
        private void bt_groups_remove_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // The element is handed to its group's RemoveElement, and the buttons are then
                // recomputed for the same element, which now reports its new group state.
                this.Card.CurrentElement.GroupParent.RemoveElement(this.Card.CurrentElement);
                this.SetNewCurrentElement(this.Card.CurrentElement);
            }
        }

        //Delete group
        private void bt_groups_delete_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // Only a selected group is broken apart; any other selection is ignored.
                if (this.Card.CurrentElement is GroupObject)
                {
                    (this.Card.CurrentElement as GroupObject).ExplodeGroup();
                }
            }
        }

        //Set current picture background
        private void bt_bg_picture_Click(object sender, RoutedEventArgs e)
        {
            // Each background button clears the selection first, so later edits and the mirror
            // buttons act on the background and not on an element, and then shows the matching
            // side panel.
            this.Card.CurrentElement = null;
            this.ShowLeftMenus(this.bgControl);
        }

        //Set current color background
        private void bt_bg_color_Click(object sender, RoutedEventArgs e)
        {
            this.Card.CurrentElement = null;
            this.ShowLeftMenus(this.bgColorControl);
        }

        //Set current background border
        private void bt_bg_border_Click(object sender, RoutedEventArgs e)
        {
            this.Card.CurrentElement = null;
            this.ShowLeftMenus(this.bgBorderControl);
        }

        //Horizontal symetry
        private void bt_transforms_hsymmetry_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // With a selection, the element's own mirror flag is toggled.
                this.Card.CurrentElement.HorizontalSymmetry = !this.Card.CurrentElement.HorizontalSymmetry;
            }
            else if (this.Card.CardArea.Background.GetType() != typeof(SolidColorBrush))
            {
                // With nothing selected and a background brush that is not a plain color, the
                // stored X scale is negated and applied as a ScaleTransform centred on the card
                // area, so repeated clicks switch between mirrored and normal.
                this.backgroundScale = new Point(this.backgroundScale.X * -1, this.backgroundScale.Y);
                this.Card.CardArea.Background.Transform = new ScaleTransform(this.backgroundScale.X, this.backgroundScale.Y, this.Card.CardArea.Width / 2d, this.Card.CardArea.Height / 2d);
            }
        }

        //Vertical symmetry
        private void bt_transforms_vsymmetry_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                this.Card.CurrentElement.VerticalSymmetry = !this.Card.CurrentElement.VerticalSymmetry;
            }
            else  if (this.Card.CardArea.Background.GetType() != typeof(SolidColorBrush))
            {
                // Same as the horizontal case but negates the Y scale, so both axes can be
                // mirrored independently.
                this.backgroundScale = new Point(this.backgroundScale.X, this.backgroundScale.Y * -1);
                this.Card.CardArea.Background.Transform = new ScaleTransform(this.backgroundScale.X, this.backgroundScale.Y, this.Card.CardArea.Width / 2d, this.Card.CardArea.Height / 2d);
            }
        }

        //Center Horizontally
        private void bt_transforms_hcenter_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // X becomes half the card area width minus half the element's rendered width, for
                // example 321/2 - 100/2 = 110.5; Y stays as it was.
                this.Card.CurrentElement.Location = new Point((this.Card.CardArea.Width / 2) - (this.Card.CurrentElement.Element.RenderSize.Width / 2),
                    this.Card.CurrentElement.Location.Y);
            }
        }

        //Center vertically
        private void bt_transforms_vcenter_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // Y becomes half the card area height minus half the element's rendered height; X
                // stays as it was.
                this.Card.CurrentElement.Location = new Point(
                    this.Card.CurrentElement.Location.X, (this.Card.CardArea.Height / 2) - (this.Card.CurrentElement.Element.RenderSize.Height / 2));
            }
        }

        //Custom position
        private void bt_transforms_customposition_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // The position and size dialogs are only opened with a selection, and both receive
                // this window.
                ParamPos pos = new ParamPos(this);
                pos.ShowDialog();
            }
        }

        //Custom Size
        private void bt_transforms_customsize_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                ParamSize size = new ParamSize(this);
                size.ShowDialog();
            }
        }

        //Align button click
        private void bt_transforms_alignx_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // Starts an alignment pick on the X axis. The card records the element to move and
                // the axis, the ribbon and side panel are disabled, and the element is dimmed to a
                // ninth of its opacity.
                this.Card.AlignSelectingObject = this.Card.CurrentElement;
                this.Card.IsSelectingAlignObject = true;
                this.Card.IsAlignX = true;
                this.SetSelectionStatus(false);
                this.Card.CurrentElement.Element.Opacity /= 9d;
            }
        }

        //Align button click y
        private void bt_transforms_aligny_Click(object sender, RoutedEventArgs e)
        {
            if (this.Card.CurrentElement != null)
            {
                // The same pick as the X button, with IsAlignX false for the Y axis.
                this.Card.AlignSelectingObject = this.Card.CurrentElement;
                this.Card.IsSelectingAlignObject = true;
                this.Card.IsAlignX = false;
                this.SetSelectionStatus(false);
                this.Card.CurrentElement.Element.Opacity /= 9d;
            }
        }

        //Copyright Create
        private void bt_components_copyright_Click(object sender, RoutedEventArgs e)
        {
            // The text is created, counted and re-stacked before its content and size are set, and
            // then placed by its own size.
            TextElement copyright = new TextElement(this.Card);
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
            copyright.Content =  "Copyright © " + DateTime.Now.Year.ToString();
            copyright.FontSize = 14;
            // The text goes to the bottom-right corner with a 5 unit gap; in a 321 wide area a 120
            // wide text gets X = 321 - 120 - 5 = 196. The current year is taken from the clock
            // each time.
            copyright.Location = new Point(this.Card.CardArea.Width - copyright.Element.Width - 5, this.Card.CardArea.Height - copyright.Element.Height - 5);
            this.Card.CurrentElement = copyright;
        }

        //Create mail
        private void bt_components_mail_Click(object sender, RoutedEventArgs e)
        {
            TextElement mail = new TextElement(this.Card);
            mail.Content = "mail@extension.com";
            // Builds a small group from a bundled mail icon and placeholder mail text. The group
            // is sized to 320 by 52 after the icon is added and before the text is added, and the
            // text is placed 75 units to the right.
            PictureElement logo = new PictureElement(this.Card, new BitmapImage(Utils.GetUriPath("images/xfmail.png")));
            GroupObject group = new GroupObject(this.Card);
            group.AddElement(logo);
            group.SetNewSize(new Point(320d, 52d));
            group.AddElement(mail);
            mail.Location = new Point(75d, 0d);
            // The alignment fields are set to the same state the Y-align button leaves, with the
            // icon already chosen as the target, so the card lines the text up with the icon on
            // the Y axis.
            this.Card.AlignSelectingObject = mail;
            this.Card.AlignSelectedObject = logo;
            this.Card.IsAlignX = false;
            this.Card.IsSelectingAlignObject = true;
            this.Card.CurrentElement = group;
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Charmap launch
        private void bt_components_char_Click(object sender, RoutedEventArgs e)
        {
            // The character map is started only when no process named charmap is already running.
            if (Process.GetProcessesByName("charmap").Length == 0)
            {
                Process.Start("charmap.exe");
            }
        }

        //Converter
        private void bt_tools_convert_Click(object sender, RoutedEventArgs e)
        {
            Converter converter = new Converter(this);
            converter.ShowDialog();
        }

        //Start calculator
        private void bt_tools_calc_Click(object sender, RoutedEventArgs e)
        {
            // The calculator and the magnifier are started on every click, with no check for a
            // running copy.
            Process.Start("calc.exe");
        }

        //Start magnifier
        private void bt_tools_loup_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("Magnify.exe");
        }

        //Add polygon
        public void AddPolygon(Polygon polygon, Polygon border, PointCollection points)
        {
            // Public entry point that takes a filled polygon, its outline polygon and the points
            // to store, then gives the new shape a 400 by 300 size and refreshes the count and
            // stacking.
            ShapeElement shape = new ShapeElement(this.Card, polygon, border);
            shape.Points = points;
            shape.SetNewSize(new Point(400, 300));
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Rectangle creation
        private void bt_shapes_rectangle_Click(object sender, RoutedEventArgs e)
        {
            new ShapeElement(this.Card, new Rectangle(), new Rectangle());
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Ellipse create
        private void bt_shapes_ellipse_Click(object sender, RoutedEventArgs e)
        {
            new ShapeElement(this.Card, new Ellipse(), new Ellipse());
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Arrow create
        private void bt_shapes_arrow_Click(object sender, RoutedEventArgs e)
        {
            // The arrow is drawn inside a 400 by 300 box, the same box the chip and chevron use. A
            // second polygon with the same points serves as the outline.
            Polygon polygon = new Polygon();
            polygon.Width = 400;
            polygon.Height = 300;
            polygon.Points.Add(new Point(0, 100));
            polygon.Points.Add(new Point(250, 100));
            polygon.Points.Add(new Point(250, 0));
            polygon.Points.Add(new Point(400, 150));
            polygon.Points.Add(new Point(250, 300));
            polygon.Points.Add(new Point(250, 200));
            polygon.Points.Add(new Point(0, 200));
            Polygon polygon2 = new Polygon();
            polygon2.Width = 400d;
            polygon2.Height = 300d;
            // PointCollection.Clone makes a separate copy, so the fill, the outline and the stored
            // Points do not share one collection.
            polygon2.Points = polygon.Points.Clone();
            ShapeElement shape = new ShapeElement(this.Card, polygon, polygon2);
            shape.Element.Width = 400d;
            shape.Element.Height = 300d;
            shape.Points = polygon.Points.Clone();
            // The element is first set to the 400 by 300 drawing box and then scaled down with
            // SetNewSize, here to 150 by 80.
            shape.SetNewSize(new Point(150d, 80d));
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Chip create
        private void bt_shapes_chip_Click(object sender, RoutedEventArgs e)
        {
            // Four points inside the 400 by 300 box, later scaled down to 80 by 50.
            Polygon polygon = new Polygon();
            polygon.Width = 400;
            polygon.Height = 300;
            polygon.Points.Add(new Point(0, 0));
            polygon.Points.Add(new Point(80, 150));
            polygon.Points.Add(new Point(0, 300));
            polygon.Points.Add(new Point(400, 150));
            Polygon polygon2 = new Polygon();            
            polygon2.Width = 400d;
            polygon2.Height = 300d;
            polygon2.Points = polygon.Points.Clone();
            ShapeElement shape = new ShapeElement(this.Card, polygon, polygon2);
            shape.Element.Width = 400d;
            shape.Element.Height = 300d;
            shape.Points = polygon.Points.Clone();
            shape.SetNewSize(new Point(80d, 50d));
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Chevron create
        private void bt_shapes_chevron_Click(object sender, RoutedEventArgs e)
        {
            // Six points inside the 400 by 300 box, later scaled down to 100 by 70.
            Polygon polygon = new Polygon();
            polygon.Width = 400;
            polygon.Height = 300;
            polygon.Points.Add(new Point(0, 0));
            polygon.Points.Add(new Point(275, 0));
            polygon.Points.Add(new Point(400, 150));
            polygon.Points.Add(new Point(275, 300));
            polygon.Points.Add(new Point(0, 300));
            polygon.Points.Add(new Point(125, 150));
            Polygon polygon2 = new Polygon();
            polygon2.Width = 400d;
            polygon2.Height = 300d;
            polygon2.Points = polygon.Points.Clone();
            ShapeElement shape = new ShapeElement(this.Card, polygon, polygon2);
            shape.Element.Width = 400d;
            shape.Element.Height = 300d;
            shape.Points = polygon.Points.Clone();
            shape.SetNewSize(new Point(100d, 70d));
            this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            this.CheckPlans();
        }

        //Polygon editor
        private void bt_shapes_polygon_Click(object sender, RoutedEventArgs e)
        {
            // The polygon editor is modal and receives this window.
            PolygonEditor editor = new PolygonEditor(this);
            editor.ShowDialog();
        }

        //Etiquette
        private void bt_shapes_etiquette_Click(object sender, RoutedEventArgs e)
        {
            // The fill path and the outline path share one parsed geometry and both use
            // Stretch.Fill, so the geometry scales to whatever size the element is given. The fill
            // path has no stroke and the outline path has no fill.
            Path etiquettePath = new Path();
            etiquettePath.Stroke = null;
            etiquettePath.Fill = new SolidColorBrush(Colors.White);
            etiquettePath.Stretch = Stretch.Fill;
            etiquettePath.Data = Geometry.Parse("M 20,0 H100 A 20,20 45 0 0 120,20 V70 A 20,20 45 0 0 100,90 H20 A 20,20 45 0 0 0,70 V20 A 20,20 45 0 0 20,0");
            Path etiquettePathOutline = new Path();
            etiquettePathOutline.Stroke = new SolidColorBrush(Colors.Black);
            etiquettePathOutline.Fill = null;
            etiquettePathOutline.Stretch = Stretch.Fill;
            etiquettePathOutline.Data = etiquettePath.Data;
            ShapeElement shape = new ShapeElement(this.Card, etiquettePath, etiquettePathOutline);
            shape.SetNewSize(new Point(110, 80));
            // PathData receives the same string that was parsed above, so the stored text and the
            // drawn geometry describe the same shape; the two must be changed together.
            shape.PathData = "M 20,0 H100 A 20,20 45 0 0 120,20 V70 A 20,20 45 0 0 100,90 H20 A 20,20 45 0 0 0,70 V20 A 20,20 45 0 0 20,0";
            this.CheckPlans();
        }

        //Arc
        private void bt_shapes_arccercle_Click(object sender, RoutedEventArgs e)
        {
            // Built like the label shape above: one parsed geometry shared by a filled path and an
            // unfilled outline, scaled to 110 by 80, with the same string kept in PathData.
            Path path = new Path();
            path.Stroke = new SolidColorBrush(Colors.Black);
            path.Fill = new SolidColorBrush(Colors.White);
            path.Stretch = Stretch.Fill;
            path.Data = Geometry.Parse("M 0,100 A 20,20 45 0 1 140,100 H120 A 20,20 45 0 0 20,100 H0");
            Path pathOutline = new Path();
            pathOutline.Stroke = new SolidColorBrush(Colors.Black);
            pathOutline.Fill = null;
            pathOutline.Stretch = Stretch.Fill;
            pathOutline.Data = path.Data;
            ShapeElement shape = new ShapeElement(this.Card, path, pathOutline);
            shape.SetNewSize(new Point(110, 80));
            shape.PathData = "M 0,100 A 20,20 45 0 1 140,100 H120 A 20,20 45 0 0 20,100 H0";
            this.CheckPlans();
        }

        //Tiret
        private void bt_shapes_tiret_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern again, scaled to 100 by 32, with the parsed string repeated in
            // PathData.
            Path path = new Path();
            path.Stroke = new SolidColorBrush(Colors.Black);
            path.Fill = new SolidColorBrush(Colors.White);
            path.Stretch = Stretch.Fill;
            path.Data = Geometry.Parse("M 50,50 H150 A 20,20 45 0 1 150,100 H50 A 20,20 45 0 1 50,50");
            Path pathOutline = new Path();
            pathOutline.Stroke = new SolidColorBrush(Colors.Black);
            pathOutline.Fill = null;
            pathOutline.Stretch = Stretch.Fill;
            pathOutline.Data = path.Data;
            ShapeElement shape = new ShapeElement(this.Card, path, pathOutline);
            shape.SetNewSize(new Point(100, 32));
            shape.PathData = "M 50,50 H150 A 20,20 45 0 1 150,100 H50 A 20,20 45 0 1 50,50";
            this.CheckPlans();
        }

        //Hard polygons
        private void bt_shapes_hardpolygons_Click(object sender, RoutedEventArgs e)
        {
            // The complex shape editor is modal and receives this window.
            ComplexShapeEditor editor = new ComplexShapeEditor(this);
            editor.ShowDialog();
        }

        //Text to shape
        private void bt_shapes_texttoshape_Click(object sender, RoutedEventArgs e)
        {
            // Turns the selected text into a shape with the same look. It runs only when both the
            // general and the text selection are set.
            if (this.Card.CurrentElement != null && this.Card.CurrentTextElement != null)
            {
                TextElement element = this.Card.CurrentTextElement;
                // FormattedText lays out the text with its font family name, size, color, weight
                // and italic setting, in the current culture and left to right.
                FormattedText formattedText = new FormattedText(element.Content, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface(element.FontFamily.ToString()), element.FontSize, new SolidColorBrush(element.TextColor));
                formattedText.SetFontWeight(element.FontWeight);
                if (element.IsItalic)
                {
                    formattedText.SetFontStyle(FontStyles.Italic);
                }
                // BuildGeometry gives the glyph outlines from the origin, and flattening turns
                // their curves into line segments. One path without a stroke serves as the fill,
                // and a second with a black stroke serves as the outline.
                Geometry geom = formattedText.BuildGeometry(new Point(0, 0));
                PathGeometry pathGeom = geom.GetFlattenedPathGeometry();
                Path path = new Path();
                path.Stroke = null;
                path.Data = pathGeom;
                path.Stretch = Stretch.Fill;
                Path path2 = new Path();
                path2.Stroke = new SolidColorBrush(Colors.Black);
                path2.Data = pathGeom;
                path2.Stretch = Stretch.Fill;
                ShapeElement shape = new ShapeElement(this.Card, path, path2);
                shape.ShapeColor = new SolidColorBrush(element.TextColor);
                shape.Solid_Color = element.TextColor;
                shape.SolidColorTemp = shape.ShapeColor;
                // The invariant culture keeps the decimal point as "." in the stored path text,
                // whatever the user's regional settings.
                shape.PathData = pathGeom.ToString(CultureInfo.InvariantCulture);
                // The laid-out text box is reduced by fixed divisors; a 205 by 38 text box gives a
                // 200 by 20 shape.
                shape.SetNewSize(new Point(formattedText.Width / 1.025f, formattedText.Height / 1.9f));
                shape.Location = element.Location;
                shape.Rotation = element.Rotation;
                shape.ShapeOpacity = element.TextOpacity;
                shape.ShadowBlur = element.ShadowBlur;
                shape.ShadowColor = element.ShadowColor;
                shape.ShadowDepth = element.ShadowDepth;
                shape.ShadowDirection = element.ShadowDirection;
                shape.ShadowOpacity = element.ShadowOpacity;
                shape.EnableShadows = element.EnableShadows;
                // Location, rotation, opacity and all shadow settings are copied before the text
                // is taken out of Card.Objects and deleted, and the shape then becomes the
                // selection.
                this.Card.Objects.Remove(element);
                element.Delete();
                this.Card.CurrentElement = shape;
                this.CheckPlans();
            }
        }

        //Print Configuration
        private void bt_print_configuration_Click(object sender, RoutedEventArgs e)
        {
            // Shows the printer settings dialog held by the card.
            this.Card.PrinterSettings.ShowDialog();
        }

        //Print Sheets
        private void bt_print_sheets_Click(object sender, RoutedEventArgs e)
        {
            // The sheet layout dialog is modal and receives this window.
            Sheet sheet = new Sheet(this);
            sheet.ShowDialog();
        }

        //Options
        private void bt_options_options_Click(object sender, RoutedEventArgs e)
        {
            // The options and card size dialogs are modal and receive this window.
            Options options = new Options(this);
            options.ShowDialog();
        }

        //Card size
        private void bt_options_cardsize_Click(object sender, RoutedEventArgs e)
        {
            CardSize cardSize = new CardSize(this);
            cardSize.ShowDialog();
        }

        //Grid
        private void bt_options_grid_Click(object sender, RoutedEventArgs e)
        {
            // The card's grid flag follows the toggle button's checked state.
            this.Card.GridEnabled = this.bt_options_grid.IsChecked.Value;
        }

        //Check for updates
        private void bt_options_updates_Click(object sender, RoutedEventArgs e)
        {
            // Sets showUpdateMessage before the check starts, so this run reports both an
            // up-to-date result and a failure.
            this.showUpdateMessage = true;
            Thread t = new Thread(CheckUpdate);
            t.Start();
        }

        //Texts removal
        private void bt_options_removetextes_Click(object sender, RoutedEventArgs e)
        {
            // Each removal asks for confirmation first, and only Yes clears that kind of element.
            // These handlers refresh the count label but do not call CheckPlans.
            if (MessageBox.Show(this.CurrentLanguage[192], Utils.ProjectName(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Card.DeleteAllTexts();
                this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            }
        }

        //Pictures removal
        private void bt_options_removepictures_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(this.CurrentLanguage[193], Utils.ProjectName(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Card.DeleteAllPictures();
                this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            }
        }

        //Shapes removal
        private void bt_options_removeshapes_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(this.CurrentLanguage[194], Utils.ProjectName(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Card.DeleteAllShapes();
                this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            }
        }

        //Clear card
        private void bt_options_clearcard_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(this.CurrentLanguage[195], Utils.ProjectName(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Clears the whole card after confirmation and then shows the new count.
                this.Card.ClearAll();
                this.lbl_entitycount.Content = this.Card.GetObjectCount().ToString();
            }
        }

        //Export as PDF
        private void bt_export_pdf_Click(object sender, RoutedEventArgs e)
        {
            // PDF export is refused with a message unless the program is activated.
            if (this.IsActivated)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.Filter = this.CurrentLanguage[355];

                try
                {
                    if (dialog.ShowDialog().Value)
                    {
                        // An existing file at the chosen path is deleted before Card.CreatePdf
                        // writes the new one; errors from either step reach the catch below.
                        if (File.Exists(dialog.FileName))
                        {
                            File.Delete(dialog.FileName);
                        }

                        Card.CreatePdf(dialog.FileName);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this.CurrentLanguage[350] + Environment.NewLine + Environment.NewLine + ex.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this.CurrentLanguage[376], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //Help : Activation
        private void bt_help_activate_Click(object sender, RoutedEventArgs e)
        {
            // The activation and about dialogs are modal and receive this window.
            Activation activation = new Activation(this);
            activation.ShowDialog();
        }

        //Help : About
        private void bt_help_about_Click(object sender, RoutedEventArgs e)
        {
            About about = new About(this);
            about.ShowDialog();
        }

        //Help : website
        private void bt_help_siteweb_Click(object sender, RoutedEventArgs e)
        {
            // Opens the fixed website address with the shell's default handler.
            System.Diagnostics.Process.Start("http://www.cardsoftware.example");
        }

        //Help : Support
        private void bt_help_support_Click(object sender, RoutedEventArgs e)
        {
            // The support and review addresses come from the language table, so each language can
            // point to its own page.
            System.Diagnostics.Process.Start(this.CurrentLanguage[270]);
        }

        //Help : advice
        private void bt_help_avis_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(this.CurrentLanguage[269]);
        }

        //Templates
        private void bt_help_moretemplates_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens a download window given a localized title, a localized label and the
                // installer file name; any exception from it is shown as a plain error message.
                UpdateDownloading downloading = new UpdateDownloading(this, CurrentLanguage[393], CurrentLanguage[390] + " :", "setup_templates.exe");
                downloading.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //Cliparts
        private void bt_help_morecliparts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same download window as for templates, with clipart strings and installer
                // name.
                UpdateDownloading downloading = new UpdateDownloading(this, CurrentLanguage[394], CurrentLanguage[391] + " :", "setup_cliparts.exe");
                downloading.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //Help : Uninstall
        private void bt_help_uninstall_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(CurrentLanguage[374], Utils.ProjectName(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // After confirmation, looks for the uninstaller in the program folder, which is
                // the parent of the executable's path.
                String location = System.Reflection.Assembly.GetEntryAssembly().Location;
                DirectoryInfo info = new DirectoryInfo(location);

                if(File.Exists(info.Parent.FullName + "\\unins000.exe"))
                {
                    System.Diagnostics.Process.Start(info.Parent.FullName + "\\unins000.exe");
                    // Killing the process ends it at once, so the Closing confirmation and the
                    // Closed handler do not run.
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                else
                {
                    // Without the uninstaller file, only a localized error is shown.
                    MessageBox.Show(CurrentLanguage[375], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        //Timer's tick event
        private void tim_date_Tick(object sender, EventArgs e)
        {
            // The date is shown as day/month/year and the time in 24-hour form with seconds, both
            // read from the local clock on each tick.
            lbl_date.Content = DateTime.Now.ToString("dd/MM/yyyy");
            lbl_heure.Content = DateTime.Now.ToString("HH:mm:ss");
        }

        //Card mouse down
        private void bd_card_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //If the mouse is not pointing an element, nothing are selected
            if (!this.Card.IsPointingElement && !this.Card.IsResizingElement)
            {
                //Unselect object
                this.Card.CurrentElement = null;
            }
        }

        //Mouse taht leave the card
        private void bd_card_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the card is handled as a left-button release, so a drag or resize in
            // progress ends at the card's edge. The sender is null because no real button event
            // exists.
            bd_card_MouseUp(null, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
        }

        //Moving information
        private void bd_card_MouseMove(object sender, MouseEventArgs e)
        {
            // Pointer movement over the card is passed on to the selected element, which lets a
            // drag keep working when the pointer moves off the element itself.
            if (this.Card.CurrentElement != null)
            {
                this.Card.CurrentElement.Element_MouseMove(sender, e);
            }
        }

        //Mouse release
        public void bd_card_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Public so that other code can end an interaction. The ruler markers are hidden
            // first, then the release is passed to the selected element, if any.
            this.ruler_top.HideRulerElements();
            this.ruler_left.HideRulerElements();
            if (this.Card.CurrentElement != null)
            {
                this.Card.CurrentElement.Element_MouseUp(sender, e);
            }
        }

        //Zoom change event
        private void slid_zoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //Fix zoom "MagicNumber"
            if (slid_zoom.Value < 105 && slid_zoom.Value > 95) { slid_zoom.Value = 100; }
            // Values within 5 of 100, 200, 300 or 400 percent snap to the exact value; for example
            // 97 becomes 100. Setting Value raises this event again, and the second pass finds an
            // exact value and does not snap.
            if (slid_zoom.Value < 205 && slid_zoom.Value > 195) { slid_zoom.Value = 200; }
            if (slid_zoom.Value < 305 && slid_zoom.Value > 295) { slid_zoom.Value = 300; }
            if (slid_zoom.Value < 405 && slid_zoom.Value > 395) { slid_zoom.Value = 400; }

            //Init check
            if (this.lbl_zoomvalue != null)
            {
                // The slider can raise this event while the window's content is still being built,
                // before this label exists; the null check skips that early call. The card area is
                // scaled through LayoutTransform, so for example 150 percent gives a zoom of 1.5
                // and the rulers are redrawn to match.
                this.lbl_zoomvalue.Content = Math.Round(slid_zoom.Value).ToString() + " %";
                this.Card.Zoom = slid_zoom.Value / 100d;
                this.Card.CardArea.LayoutTransform = new ScaleTransform(this.Card.Zoom, this.Card.Zoom);

                this.ruler_top.DrawRuler();
                this.ruler_left.DrawRuler();
            }
        }

        //Grid change scroll event
        private void sv_card_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling can happen before the Loaded handler has created the rulers, so each one
            // is checked before it is redrawn.
            if (this.ruler_top != null)
            {
                this.ruler_top.DrawRuler();
            }
            if (this.ruler_left != null)
            {
                this.ruler_left.DrawRuler();
            }
        }

        //Show a text menu
        public void ShowLeftMenus(UIElement controlToShow)
        {
            // A non-null control replaces the side panel's content; null leaves the side panel
            // empty.
            if (controlToShow != null)
            {
                this.left_menu.Content = controlToShow;
                return;
            }

            this.left_menu.Content = null;
        }

        //Bottom text
        public void SetBottomText(String text)
        {
            // Writes the given text into the status bar message label.
            this.lbl_message.Content = text;
        }

        //Disable some buttons
        public void DisableButtons(bool status)
        {
            // One flag enables or disables the stacking group together with the delete and copy
            // buttons.
            this.rib_tab_add_group_plans.IsEnabled = status;
            this.bt_add_delete.IsEnabled = status;
            this.bt_add_copy.IsEnabled = status;
        }

        //Ribbon and left menu enable and disable
        public void SetSelectionStatus(bool state)
        {
            // Enables or disables the whole ribbon and the side panel together; the group and
            // align pick modes turn both off with false.
            this.Ribbon.IsEnabled = state;
            this.left_menu.IsEnabled = state;
        }

        //Set new current element
        public void SetNewCurrentElement(DrawableObject obj)
        {
            //Set new alway to front / back
            if (obj != null)
            {
                // With a selection, the pin toggles show the element's own flags and the position
                // group is enabled. The size group is enabled only when the selection is not text.
                this.bt_plans_alwaystoback.IsChecked = obj.AlwaysToBack;
                this.bt_plans_alwaystofront.IsChecked = obj.AlwaysToFront;

                //Transforms
                this.rib_tab_transforms_group_position.IsEnabled = true;
                if (this.Card.CurrentTextElement == null)
                {
                    this.rib_tab_transforms_group_size.IsEnabled = true;
                }

                //Alignment
                if (this.Card.Objects.Count > 1)
                {
                    // Alignment needs another object to align with, so it is enabled only when the
                    // card holds more than one object.
                    this.rib_tab_transforms_group_alignment.IsEnabled = true;
                }
            }
            else
            {
                // With no selection, the pin toggles are cleared and the group, alignment,
                // position and size controls are all disabled.
                this.bt_plans_alwaystoback.IsChecked = false;
                this.bt_plans_alwaystofront.IsChecked = false;
                this.bt_groups_delete.IsEnabled = false;
                this.bt_groups_add.IsEnabled = false;
                this.bt_groups_remove.IsEnabled = false;
                this.rib_tab_transforms_group_alignment.IsEnabled = false;
                this.rib_tab_transforms_group_position.IsEnabled = false;
                this.rib_tab_transforms_group_size.IsEnabled = false;
            }

            //Groups management
            if (obj != null && obj is GroupObject)
            {
                // A selected group can be deleted. Adding it to another group needs at least one
                // other group, so more than one group must exist.
                this.bt_groups_delete.IsEnabled = true;
                if (this.Card.Groups.Count > 1)
                {
                    this.bt_groups_add.IsEnabled = true;
                }
                else
                {
                    this.bt_groups_add.IsEnabled = false;
                }

                // A group that is already inside another group can be removed from it but not
                // added elsewhere.
                if (obj.GroupParent != null)
                {
                    this.bt_groups_remove.IsEnabled = true;
                    this.bt_groups_add.IsEnabled = false;
                }
                else
                {
                    this.bt_groups_remove.IsEnabled = false;
                }
            }
            else if(obj != null && obj.GetType() != typeof(GroupObject))
            {
                // A plain element cannot be deleted as a group, and adding it to a group needs at
                // least one group on the card.
                this.bt_groups_delete.IsEnabled = false;
                if (this.Card.Groups.Count > 0)
                {
                    this.bt_groups_add.IsEnabled = true;
                }
                else
                {
                    this.bt_groups_add.IsEnabled = false;
                }
                if (obj.GroupParent != null)
                {
                    this.bt_groups_remove.IsEnabled = true;
                    this.bt_groups_add.IsEnabled = false;
                }
                else
                {
                    this.bt_groups_remove.IsEnabled = false;

                    // For an ungrouped element, the add button follows whether any group exists
                    // and the remove button stays disabled.
                    if (this.Card.Groups.Count > 0)
                    {
                        this.bt_groups_add.IsEnabled = true;
                    }
                    else
                    {
                        this.bt_groups_add.IsEnabled = false;
                    }
                }
            }

            //No object
            if (obj == null)
            {
                // Clearing the selection brings back the background image panel in the side panel.
                this.ShowLeftMenus(this.bgControl);
            }
        }
    }
}
