/*
 * Builds a one-page print preview that tiles the card's rendered bitmap across a sheet.
 * CreateDocument converts the card's millimetre sizes and margins to pixels at the card's DPI and
 * places PrintRepetition.X by PrintRepetition.Y copies on a sheet-sized grid. It then wraps that
 * grid in a FixedDocument shown in the viewer. It runs when the window loads and again after the
 * sheet dialog returns true, and printing sends this document's paginator to the card's printer
 * settings.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour Print.xaml
    /// </summary>
    public partial class Print : Window
    {
        public MainWindow MainWindow { get; set; }

        public Print(MainWindow main)
        {
            InitializeComponent();

            this.MainWindow = main;

            LoadLanguage();
        }

        private void LoadLanguage()
        {
            Title = this.MainWindow.CurrentLanguage[11];
            this.bt_configure_sheet.Content = this.MainWindow.CurrentLanguage[402];
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CreateDocument();
        }

        private void CreateDocument()
        {
            Grid grid = new Grid();
            grid.Width = MillimeterToPixel(this.MainWindow.Card.PrintSheetSize.X);
            grid.Height = MillimeterToPixel(this.MainWindow.Card.PrintSheetSize.Y);

            // Rendered once and shared by every tile.
            ImageSource source = this.MainWindow.Card.RenderToBitmap();

            for (int x = 0; x < this.MainWindow.Card.PrintRepetition.X; x++)
            {
                for (int y = 0; y < this.MainWindow.Card.PrintRepetition.Y; y++)
                {
                    Image img = new Image();
                    img.Width = MillimeterToPixel(this.MainWindow.Card.MillimeterCardSize.X);
                    img.Height = MillimeterToPixel(this.MainWindow.Card.MillimeterCardSize.Y);
                    img.Source = source;

                    double top;
                    double left;
                    // Each tile's offset is its index times the card size plus its index times the
                    // card margin, and the index-0 branch gives 0 either way. With a 1011-pixel
                    // card, a 59-pixel margin and x = 2, left is 2022 + 118 = 2140 before the
                    // sheet margin is added.
                    if (x >= 1) left = (x * img.Width) + (MillimeterToPixel(this.MainWindow.Card.PrintCardMargin.X)) * x;
                    else left = (x * img.Width);
                    if (y >= 1) top = (y * img.Height) + (MillimeterToPixel(this.MainWindow.Card.PrintCardMargin.Y)) * y;
                    else top = (y * img.Height);
                    img.Margin = new Thickness(left + MillimeterToPixel(this.MainWindow.Card.PrintSheetMargin.X), top + MillimeterToPixel(this.MainWindow.Card.PrintSheetMargin.Y), 0, 0);
                    // Top-left alignment makes each margin act as an absolute position inside the
                    // grid.
                    img.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    img.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                    grid.Children.Add(img);
                }
            }

            FixedPage fixedPage = new FixedPage();
            fixedPage.Children.Add(grid);
            // The page takes the grid's size, so the sheet size sets the printed page size.
            fixedPage.Width = grid.Width;
            fixedPage.Height = grid.Height;

            PageContent pageContent = new PageContent();
            ((System.Windows.Markup.IAddChild)pageContent).AddChild(fixedPage);

            FixedDocument fixedDoc = new FixedDocument();
            fixedDoc.Pages.Add(pageContent);

            dv_main.Document = fixedDoc;
        }

        /// <summary>
        /// Divides by 10 for centimetres and by 2.54 for inches, then multiplies by DPI; 85.6 mm at
        /// 300 DPI gives 8.56 / 2.54 × 300 ≈ 1011 pixels.
        /// </summary>
        private double MillimeterToPixel(double value)
        {
            return ((value / 10) / 2.54f) * this.MainWindow.Card.DPI;
        }

        // The viewer's print button and Ctrl+P print through the printer configured on the ribbon
        private void Print_PreviewExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.MainWindow.Card.PrinterSettings.PrintDocument(dv_main.Document.DocumentPaginator, Title);
            // Marking the command handled keeps the viewer's own print handling from also running.
            e.Handled = true;
        }

        private void Print_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Printing is always allowed.
            e.CanExecute = true;
        }

        private void bt_configure_sheet_Click(object sender, RoutedEventArgs e)
        {
            Sheet sheet = new Sheet(this.MainWindow);
            // A true dialog result rebuilds the preview with the new sheet settings; any other
            // result keeps the current preview.
            if (sheet.ShowDialog().Value) { CreateDocument(); }
        }
    }
}
