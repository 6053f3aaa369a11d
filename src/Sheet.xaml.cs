/*
 * Edits the card's print layout: sheet size, card margin, sheet margin and how many times the card
 * repeats across and down. On load the four pairs are copied from MainWindow.Card into eight
 * boxes. Confirm writes them back as typed, with no unit conversion, and closes the dialog through
 * DialogResult, while Cancel leaves the card unchanged. Labels come from MainWindow's current
 * language table.
 */
using System.Windows;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour Sheet.xaml
    /// </summary>
    public partial class Sheet : Window
    {
        public Sheet(MainWindow main)
        {
            InitializeComponent();
            // Set before LoadLanguage, which reads MainWindow's language table.
            this.MainWindow = main;
            LoadLanguage();
        }

        public MainWindow MainWindow { get; set; }

        public void LoadLanguage()
        {
            Title = MainWindow.CurrentLanguage[402];
            gb_sheetsize.Header = MainWindow.CurrentLanguage[325];
            lbl_sheetwidth.Content = MainWindow.CurrentLanguage[309];
            lbl_sheetheight.Content = MainWindow.CurrentLanguage[310];
            gb_cardmargin.Header = MainWindow.CurrentLanguage[326];
            lbl_cardmarginx.Content = MainWindow.CurrentLanguage[327];
            lbl_cardmarginy.Content = MainWindow.CurrentLanguage[328];
            gb_sheetmargin.Header = MainWindow.CurrentLanguage[329];
            lbl_sheetmarginx.Content = MainWindow.CurrentLanguage[330];
            lbl_sheetmarginy.Content = MainWindow.CurrentLanguage[331];
            gb_repetition.Header = MainWindow.CurrentLanguage[332];
            lbl_repetitionx.Content = MainWindow.CurrentLanguage[333];
            lbl_repetitiony.Content = MainWindow.CurrentLanguage[334];
            bt_cancel.Content = MainWindow.CurrentLanguage[60];
            bt_confirm.Content = MainWindow.CurrentLanguage[61];
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Each Point's X fills the first box of a pair and its Y the second; Confirm rebuilds
            // the Points in the same order.
            nud_sheetwidth.Value = MainWindow.Card.PrintSheetSize.X;
            nud_sheetheight.Value = MainWindow.Card.PrintSheetSize.Y;
            nud_cardmarginx.Value = MainWindow.Card.PrintCardMargin.X;
            nud_cardmarginy.Value = MainWindow.Card.PrintCardMargin.Y;
            nud_sheetmarginx.Value = MainWindow.Card.PrintSheetMargin.X;
            nud_sheetmarginy.Value = MainWindow.Card.PrintSheetMargin.Y;
            nud_repetitionx.Value = MainWindow.Card.PrintRepetition.X;
            nud_repetitiony.Value = MainWindow.Card.PrintRepetition.Y;
        }

        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window, and it throws unless the window was opened
            // with ShowDialog.
            DialogResult = false;
        }

        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            // If any of the eight boxes is empty, nothing is written and the dialog stays open, so
            // the card never gets a partly updated layout.
            if (!nud_sheetwidth.Value.HasValue || !nud_sheetheight.Value.HasValue || !nud_cardmarginx.Value.HasValue || !nud_cardmarginy.Value.HasValue
                || !nud_sheetmarginx.Value.HasValue || !nud_sheetmarginy.Value.HasValue || !nud_repetitionx.Value.HasValue || !nud_repetitiony.Value.HasValue)
                return;
            MainWindow.Card.PrintSheetSize = new Point(nud_sheetwidth.Value.Value, nud_sheetheight.Value.Value);
            MainWindow.Card.PrintCardMargin = new Point(nud_cardmarginx.Value.Value, nud_cardmarginy.Value.Value);
            MainWindow.Card.PrintSheetMargin = new Point(nud_sheetmarginx.Value.Value, nud_sheetmarginy.Value.Value);
            MainWindow.Card.PrintRepetition = new Point(nud_repetitionx.Value.Value, nud_repetitiony.Value.Value);
            DialogResult = true;
        }
    }
}
