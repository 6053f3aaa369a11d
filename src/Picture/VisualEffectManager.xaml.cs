/*
 * Previews shader effects on a picture element and, on Confirm, stores the chosen effect on it and
 * refreshes the effect name and icon in its picture control. A ShaderList created at load fills
 * the left scroll area and draws onto the preview image. Confirm reads back the list's selected
 * index along with CurrentEffect. MainWindow must be set before the window loads and Control
 * before Confirm, as both are read but never set here.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour VisualEffectManager.xaml
    /// </summary>
    public partial class VisualEffectManager : Window
    {
        public VisualEffectManager(PictureElement bmp)
        {
            InitializeComponent();
            this.element = bmp;
        }

        /// <summary>
        /// The picture being edited. It changes only when Confirm is clicked, so Cancel leaves it
        /// as it was.
        /// </summary>
        private PictureElement element;
        public MainWindow MainWindow { get; set; }
        public ShaderEffect CurrentEffect { get; set; }
        public bool IsBlurEffect { get; set; }
        public PictureControl Control { get; set; }
        public EffectType TypeEffect { get; set; }
        private ShaderList shaders;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = MainWindow.CurrentLanguage[41];
            bt_cancel.Content = MainWindow.CurrentLanguage[60];
            bt_confirm.Content = MainWindow.CurrentLanguage[61];
            shaders = new ShaderList(MainWindow, this);
            shaders.Picture = img_main;
            sv_left.Content = shaders;
            img_main.Source = element.Image;
            img_main.Width = element.OriginalSize.X;
            img_main.Height = element.OriginalSize.Y;
        }

        #region Boutons Confirmer/Annuler

        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            // The effect and the shader list's selected index are stored together, so the element
            // records which list entry produced its effect.
            element.BitmapEffect = CurrentEffect;
            element.EffectIndex = shaders.currentIndex;
            // A blur choice overrides the shader just stored: a fresh BlurEffect replaces it and
            // the index becomes -1, marking that no list entry applies.
            if (IsBlurEffect)
            {
                element.BitmapEffect = new System.Windows.Media.Effects.BlurEffect();
                element.EffectIndex = -1;
            }
            // Runs before Close so that the picture control shows the new effect name and icon as
            // soon as the window disappears.
            UpdatePicturePanel();
            this.Close();
        }

        #endregion

        private void UpdatePicturePanel()
        {
            // Each case sets the localized name and the matching icon from the images folder. A
            // type with no case leaves the label and icon as they were.
            switch (TypeEffect)
            {
                case EffectType.Blur:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[42];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/blur.png"));
                    break;

                case EffectType.Grayscale:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[43];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/monochrome.png"));
                    break;

                case EffectType.Emboss:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[46];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/emboss.png"));
                    break;

                case EffectType.IndianInk:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[51];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/indian_ink.png"));
                    break;

                case EffectType.Invert:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[62];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/invert.png"));
                    break;

                case EffectType.Noise:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[50];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/noise.png"));
                    break;

                case EffectType.Pencil:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[44];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/pencil.png"));
                    break;

                case EffectType.RadialBlur:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[48];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/radial_blur.png"));
                    break;

                case EffectType.Sharpen:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[45];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/sharpen.png"));
                    break;

                case EffectType.Water:
                    Control.lbl_effectname.Content = MainWindow.CurrentLanguage[49];
                    Control.img_currenteffect.Source = new BitmapImage(Utils.GetUriPath("images/water.png"));
                    break;
            }
            // The label and icon are copied into the control's element so the element keeps them.
            // For example, choosing Sharpen stores the text of language entry 45 as EffectName.
            Control.element.EffectName = (string)Control.lbl_effectname.Content;
            Control.element.SmallEffectIcon = Control.img_currenteffect.Source;
        }

        private void sv_left_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The shader list exists only after Window_Loaded, so a size change before then is
            // ignored. Afterwards the list follows the scroll area's Height.
            if (shaders != null)
                shaders.Height = sv_left.Height;
        }
    }
}
