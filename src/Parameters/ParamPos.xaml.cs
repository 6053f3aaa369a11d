/*
 * Lets the user place the card's current element by typing X and Y in a chosen unit, while the
 * element keeps its location in pixels. The boxes open in centimetres. Switching units converts
 * the shown numbers from the previous unit, and Apply or Confirm converts them back to pixels and
 * writes them to the element.
 */
using System.Windows;
using System.Windows.Controls;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour ParamPos.xaml
    /// </summary>
    public partial class ParamPos : Window
    {
        public ParamPos(MainWindow main)
        {
            InitializeComponent();
            this.MainWindow = main;
            LoadLanguage();
            currentUnit = Units.Centimeter;
        }

        /// <summary>
        /// Unit the two number boxes are expressed in. Every conversion starts from it, so it must
        /// change only after the boxes have been converted.
        /// </summary>
        private Units currentUnit;
        private Units nextUnit;

        public MainWindow MainWindow { get; set; }

        #region Language
        public void LoadLanguage()
        {
            Title = MainWindow.CurrentLanguage[299];
            lbl_xpos.Content = MainWindow.CurrentLanguage[300];
            lbl_ypos.Content = MainWindow.CurrentLanguage[301];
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

        private bool ApplyPosition()
        {
            // If either box is empty, nothing is moved and false is returned, so Confirm keeps the
            // window open.
            if (!nud_xvalue.Value.HasValue || !nud_yvalue.Value.HasValue)
                return false;
            MainWindow.Card.CurrentElement.Location = new Point(Utils.ConvertTo(currentUnit, Units.Pixel, nud_xvalue.Value.Value),
                Utils.ConvertTo(currentUnit, Units.Pixel, nud_yvalue.Value.Value));
            return true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Selecting index 1 runs the unit handler first, so the centimetre values written
            // below are not converted a second time.
            cb_unit.SelectedIndex = 1;
            nud_xvalue.Value = Utils.ConvertTo(Units.Pixel, Units.Centimeter, MainWindow.Card.CurrentElement.Location.X);
            nud_yvalue.Value = Utils.ConvertTo(Units.Pixel, Units.Centimeter, MainWindow.Card.CurrentElement.Location.Y);
        }

        private void bt_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void bt_apply_Click(object sender, RoutedEventArgs e)
        {
            ApplyPosition();
        }

        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            if (ApplyPosition())
                this.Close();
        }

        private void cb_unit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Indices follow the order in which LoadLanguage added the items: 0 millimetres, 1
            // centimetres, 2 inches, 3 pixels.
            switch (cb_unit.SelectedIndex)
            {
                case 0:
                    nextUnit = Units.Millimeter;
                    break;

                case 1:
                    nextUnit = Units.Centimeter;
                    break;

                case 2:
                    nextUnit = Units.Inch;
                    break;

                case 3:
                    nextUnit = Units.Pixel;
                    break;
            }
            // An empty box becomes 0 after the switch; for example, an empty X box shows 0 in the
            // new unit.
            double newX = 0;
            double newY = 0;
            if (nud_xvalue.Value.HasValue)
                newX = Utils.ConvertTo(currentUnit, nextUnit, nud_xvalue.Value.Value);
            if (nud_yvalue.Value.HasValue)
                newY = Utils.ConvertTo(currentUnit, nextUnit, nud_yvalue.Value.Value);
            nud_xvalue.Value = newX;
            nud_yvalue.Value = newY;
            // Updated last so that both conversions above read from the old unit.
            currentUnit = nextUnit;
        }
    }
}
