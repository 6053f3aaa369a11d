/*
 * Resizes the element selected on the card from a width and height typed in a chosen unit. Texts
 * come from MainWindow's language table. On load both boxes get the element's size, and changing
 * the unit re-expresses them, with currentUnit tracking the unit they are in. ApplySize turns both
 * values into pixels for the selected element. Apply keeps the window open, and Confirm closes it
 * only if both boxes hold a number.
 */
using System.Windows;
using System.Windows.Controls;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour ParamSize.xaml
    /// </summary>
    public partial class ParamSize : Window
    {
        public ParamSize(MainWindow main)
        {
            InitializeComponent();
            // Must be set before LoadLanguage, which reads MainWindow's language table.
            this.MainWindow = main;
            LoadLanguage();
            currentUnit = Units.Centimeter;
        }

        /// <summary>
        /// Unit the boxes' values are expressed in; applying the size and changing the unit both
        /// convert from it.
        /// </summary>
        private Units currentUnit;

        public MainWindow MainWindow { get; set; }

        #region Language
        public void LoadLanguage()
        {
            Title = MainWindow.CurrentLanguage[308];
            lbl_width.Content = MainWindow.CurrentLanguage[309];
            lbl_height.Content = MainWindow.CurrentLanguage[310];
            lbl_at.Content = MainWindow.CurrentLanguage[302];
            cb_unit.Items.Add(MainWindow.CurrentLanguage[303]);
            cb_unit.Items.Add(MainWindow.CurrentLanguage[304]);
            cb_unit.Items.Add(MainWindow.CurrentLanguage[305]);
            cb_unit.Items.Add(MainWindow.CurrentLanguage[306]);
            bt_cancel.Content = MainWindow.CurrentLanguage[60];
            bt_confirm.Content = MainWindow.CurrentLanguage[61];
            bt_apply.Content = MainWindow.CurrentLanguage[186];
            cb_unit.SelectedIndex = 0;
        }
        #endregion

        /// <summary>
        /// Returns false and changes nothing if either box is empty. Otherwise a selected picture
        /// takes precedence over a shape, and a shape over a group, and true is returned even if
        /// none of them is selected.
        /// </summary>
        private bool ApplySize()
        {
            if (!nud_width.Value.HasValue || !nud_height.Value.HasValue)
                return false;
            Point size = new Point(Utils.ConvertTo(currentUnit, Units.Pixel, nud_width.Value.Value),
                Utils.ConvertTo(currentUnit, Units.Pixel, nud_height.Value.Value));
            if (MainWindow.Card.CurrentPictureElement != null)
                MainWindow.Card.CurrentPictureElement.SetNewSize(size);
            else if (MainWindow.Card.CurrentShapeElement != null)
                MainWindow.Card.CurrentShapeElement.SetNewSize(size);
            else if (MainWindow.Card.CurrentElement is GroupObject)
                (MainWindow.Card.CurrentElement as GroupObject).SetNewSize(size);
            return true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cb_unit.SelectedIndex = 1;
            // The element's size in pixels is converted to centimetres.
            nud_width.Value = Utils.ConvertTo(Units.Pixel, Units.Centimeter, MainWindow.Card.CurrentElement.GetSize().X);
            nud_height.Value = Utils.ConvertTo(Units.Pixel, Units.Centimeter, MainWindow.Card.CurrentElement.GetSize().Y);
        }

        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void bt_apply_Click(object sender, RoutedEventArgs e)
        {
            ApplySize();
        }

        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            if (ApplySize())
                this.Close();
        }

        // The combo lists the units in the order of the Units enumeration
        private void cb_unit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Units nextUnit = (Units)cb_unit.SelectedIndex;
            // Both conversions start from the old unit, so currentUnit changes only afterwards; an
            // empty box becomes 0.
            nud_width.Value = nud_width.Value.HasValue ? Utils.ConvertTo(currentUnit, nextUnit, nud_width.Value.Value) : 0;
            nud_height.Value = nud_height.Value.HasValue ? Utils.ConvertTo(currentUnit, nextUnit, nud_height.Value.Value) : 0;
            currentUnit = nextUnit;
        }
    }
}
