/*
 * Runs a small unit-converter window: the user types a number, picks its unit, and on Convert the
 * value appears in millimetres, centimetres, inches and pixels together. The click handler parses
 * the text into the inputValue field, maps the combo index to a Units value and calls
 * UpdateValues, which sends each target through Utils.ConvertTo. Pixel results depend on the
 * current card's DPI.
 */
using System.Windows;

namespace EasyCreateCard4
{
	public partial class Converter : Window
	{
		public MainWindow MainWindow{get;set;}
		private double inputValue;
					
		public Converter(MainWindow main)
		{
			InitializeComponent();
			this.MainWindow = main;
			LoadLanguage();
		}

		public void LoadLanguage()
		{
			Title = MainWindow.CurrentLanguage[291];
			bt_convert.Content = MainWindow.CurrentLanguage[399];
			lbl_milli.Content = MainWindow.CurrentLanguage[303] + ".";
			lbl_centi.Content = MainWindow.CurrentLanguage[304] + ".";
			lbl_inch.Content = MainWindow.CurrentLanguage[305] + ".";
			lbl_pixel.Content = MainWindow.CurrentLanguage[306] + ".";
			// Cleared first so that calling this again after a language change does not add
			// duplicates; the add order fixes the indices the click handler switches on.
			cb_units.Items.Clear();
			cb_units.Items.Add(MainWindow.CurrentLanguage[303]);
			cb_units.Items.Add(MainWindow.CurrentLanguage[304]);
			cb_units.Items.Add(MainWindow.CurrentLanguage[305]);
			cb_units.Items.Add(MainWindow.CurrentLanguage[306]);
			cb_units.SelectedIndex = 0;
		}

		private void bt_convert_Click(object sender, RoutedEventArgs e)
		{
			// TryParse uses the current culture's decimal separator; on failure the output boxes
			// keep their earlier values.
			if (double.TryParse(this.txt_input.Text, out inputValue))
			{				
				switch (cb_units.SelectedIndex)
				{
					case 0:
						UpdateValues(Units.Millimeter);
						break;
					case 1:
						UpdateValues(Units.Centimeter);
						break;
					case 2:
						UpdateValues(Units.Inch);
						break;

					case 3:
						UpdateValues(Units.Pixel);
						break;
				}
			}
			else
			{
				MessageBox.Show(MainWindow.CurrentLanguage[233], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// The source unit is also converted to itself, so its box just echoes the input.
		/// </summary>
		private void UpdateValues(Units convertBase)
		{
			txt_millivalue.Text = Utils.ConvertTo(convertBase, Units.Millimeter, inputValue).ToString();
			txt_centivalue.Text = Utils.ConvertTo(convertBase, Units.Centimeter, inputValue).ToString();
			txt_inchvalue.Text = Utils.ConvertTo(convertBase, Units.Inch, inputValue).ToString();
			txt_pixelvalue.Text = Utils.ConvertTo(convertBase, Units.Pixel, inputValue).ToString();
		}
	}
}
