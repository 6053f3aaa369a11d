/*
 * Shows a preview of the whole card, rendered once to a bitmap when the window loads and sized to
 * the card area.
 */
using System.Windows;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour Preview.xaml
    /// </summary>
    public partial class Preview : Window
    {
        public Preview(MainWindow main)
        {
            InitializeComponent();
            this.MainWindow = main;
        }

        public MainWindow MainWindow { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = MainWindow.CurrentLanguage[121];
            img_card.Width = MainWindow.Card.CardArea.Width;
            img_card.Height = MainWindow.Card.CardArea.Height;
            img_card.Source = MainWindow.Card.RenderToBitmap();
            // Stretch None keeps the bitmap at its own pixel size instead of scaling it.
            img_card.Stretch = System.Windows.Media.Stretch.None;
        }
    }
}
