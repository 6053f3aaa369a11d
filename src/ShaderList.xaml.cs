/*
 * An effect picker in which each clickable rectangle, with its thumbnail and label, stands for one
 * shader. A click applies that effect to Picture and records the choice in the parent
 * VisualEffectManager through TypeEffect, CurrentEffect and IsBlurEffect. Blur is handled apart
 * from the others: it applies a new WPF BlurEffect, leaves CurrentEffect null and sets
 * currentIndex to -1. The other effects are taken from AvailableEffects.Effects by fixed index.
 * SelectRectangle moves the highlight so that only one rectangle is shown as chosen. Picture must
 * be assigned before the control's Loaded event, which applies blur to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace EasyCreateCard4
{
    public partial class ShaderList : UserControl
    {
        /// <summary>
        /// Currently highlighted rectangle; null until the first selection.
        /// </summary>
        private Rectangle selectedRectangle;
        /// <summary>
        /// Index into effects of the active shader, or -1 for blur; it matches
        /// Control.CurrentEffect.
        /// </summary>
        public int currentIndex;
        /// <summary>
        /// Shared effect array; each shader's thumbnail in AvailableEffects.Pictures uses the same
        /// index as its effect here.
        /// </summary>
        private ShaderEffect[] effects;

        public MainWindow MainWindow { get; set; }
        public VisualEffectManager Control { get; set; }
        public Image Picture { get; set; }

        public ShaderList(MainWindow main, VisualEffectManager parent)
        {
            InitializeComponent();
            this.MainWindow = main;
            this.Control = parent;
            this.LoadLanguage();
            // SetEffect uses indexes 0 to 8, so this array needs at least nine entries.
            this.effects = AvailableEffects.Effects;

            // Thumbnails, in the list's order
            this.img_blur.Source = new BitmapImage(Utils.GetUriPath("images/blur.png"));
            // Blur's thumbnail comes from an image resource; every other thumbnail uses the index
            // that its effect has in SetEffect, for example water 4 and invert 8.
            this.img_grayscale.Source = AvailableEffects.Pictures[0];
            this.img_pencil.Source = AvailableEffects.Pictures[1];
            this.img_sharpen.Source = AvailableEffects.Pictures[3];
            this.img_emboss.Source = AvailableEffects.Pictures[2];
            this.img_invert.Source = AvailableEffects.Pictures[8];
            this.img_radialblur.Source = AvailableEffects.Pictures[5];
            this.img_water.Source = AvailableEffects.Pictures[4];
            this.img_noise.Source = AvailableEffects.Pictures[6];
            this.img_indianink.Source = AvailableEffects.Pictures[7];
        }

        public void LoadLanguage()
        {
            this.lbl_blur.Content = this.MainWindow.CurrentLanguage[42];
            this.lbl_grayscale.Content = this.MainWindow.CurrentLanguage[43];
            this.lbl_pencil.Content = this.MainWindow.CurrentLanguage[44];
            this.lbl_sharpen.Content = this.MainWindow.CurrentLanguage[45];
            this.lbl_emboss.Content = this.MainWindow.CurrentLanguage[46];
            this.lbl_invert.Content = this.MainWindow.CurrentLanguage[47];
            this.lbl_radialblur.Content = this.MainWindow.CurrentLanguage[48];
            this.lbl_water.Content = this.MainWindow.CurrentLanguage[49];
            this.lbl_noise.Content = this.MainWindow.CurrentLanguage[50];
            this.lbl_indianink.Content = this.MainWindow.CurrentLanguage[51];
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts with blur selected, which needs Picture to be set already.
            SetEffect(EffectType.Blur);
            SelectRectangle(rec_blur);
        }

        private void SelectRectangle(Rectangle rec)
        {
            if (selectedRectangle != null)
            {
                // The previous highlight is cleared with fully transparent white rather than a
                // null Fill.
                selectedRectangle.Fill = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
            }

            // Horizontal highlight that fades from transparent on the left to a mostly opaque
            // light blue on the right.
            LinearGradientBrush bgR = new LinearGradientBrush();
            bgR.StartPoint = new Point(0, 0.5);
            bgR.EndPoint = new Point(1, 0.5);
            bgR.GradientStops.Add(new GradientStop(Color.FromArgb(0, 199, 199, 255), 0.0));
            bgR.GradientStops.Add(new GradientStop(Color.FromArgb(190, 226, 240, 255), 1.0));
            rec.Fill = bgR;

            selectedRectangle = rec;
        }

        private void SetEffect(EffectType type)
        {
            // Reset first so that only the Blur case sets it back to true.
            Control.IsBlurEffect = false;
            Control.TypeEffect = type;
            switch (type)
            {
                case EffectType.Blur:
                    // A fresh BlurEffect is put on Picture directly and is not stored in
                    // CurrentEffect.
                    BlurEffect blur = new BlurEffect();
                    Control.CurrentEffect = null;
                    Control.IsBlurEffect = true;
                    Picture.Effect = blur;
                    currentIndex = -1;
                    break;

                case EffectType.Grayscale:
                    Control.CurrentEffect = effects[0];
                    currentIndex = 0;
                    break;

                case EffectType.Emboss:
                    Control.CurrentEffect = effects[2];
                    currentIndex = 2;
                    break;

                case EffectType.IndianInk:
                    Control.CurrentEffect = effects[7];
                    currentIndex = 7;
                    break;
                case EffectType.Invert:
                    Control.CurrentEffect = effects[8];
                    currentIndex = 8;
                    break;

                case EffectType.Noise:
                    Control.CurrentEffect = effects[6];
                    currentIndex = 6;
                    break;

                case EffectType.Pencil:
                    Control.CurrentEffect = effects[1];
                    currentIndex = 1;
                    break;
                case EffectType.RadialBlur:
                    Control.CurrentEffect = effects[5];
                    currentIndex = 5;
                    break;

                case EffectType.Sharpen:
                    Control.CurrentEffect = effects[3];
                    currentIndex = 3;
                    break;

                case EffectType.Water:
                    Control.CurrentEffect = effects[4];
                    currentIndex = 4;
                    break;
            }
            // Non-blur shaders are applied after the switch; a type without a case would apply the
            // previous CurrentEffect again.
            if (type != EffectType.Blur)
            {
                Picture.Effect = Control.CurrentEffect;
            }
        }

        private void rec_blur_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Each handler sets the effect first and then moves the highlight; the handlers below
            // follow the same pattern.
            SetEffect(EffectType.Blur);
            SelectRectangle(rec_blur);
        }

        private void rec_grayscale_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.Grayscale);
            SelectRectangle(rec_grayscale);
        }

        private void rec_pencil_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.Pencil);
            SelectRectangle(rec_pencil);
        }

        private void rec_sharpen_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.Sharpen);
            SelectRectangle(rec_sharpen);
        }

        private void rec_emboss_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.Emboss);
            SelectRectangle(rec_emboss);
        }

        private void rec_invert_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.Invert);
            SelectRectangle(rec_invert);
        }

        private void rec_radialblur_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.RadialBlur);
            SelectRectangle(rec_radialblur);
        }

        private void rec_water_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.Water);
            SelectRectangle(rec_water);
        }

        private void rec_noise_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.Noise);
            SelectRectangle(rec_noise);
        }

        private void rec_indianink_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SetEffect(EffectType.IndianInk);
            SelectRectangle(rec_indianink);
        }
    }
}
