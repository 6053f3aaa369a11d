/*
 * Modal prompt that shows a caller-supplied message and accepts an integer typed by the user.
 * Confirming by button or Enter runs TryValidate, which sets DialogResult to true only when the
 * text parses as an int; otherwise it shows an error and the window stays open. GetParameter
 * returns the raw text, so the caller must parse it again.
 */
using System.Windows;
using System.Windows.Input;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour InputParam.xaml
    /// </summary>
    public partial class InputParam : Window
    {
        #region // PROPERTIES   
        /// <summary>
        /// Fenêtre principale
        /// </summary>
        public MainWindow MainWindow { get; set; }
        #endregion// PROPERTIES 

        #region// CONSTRUCTOR
        /// <summary>
        /// Captions and title come from MainWindow.CurrentLanguage, so that table must already be
        /// loaded.
        /// </summary>
        public InputParam(MainWindow main, string text)
        {
            InitializeComponent();
            this.MainWindow = main;
            this.lbl_content.Text = text;

            bt_cancel.Content = this.MainWindow.CurrentLanguage[60];
            bt_confirm.Content = this.MainWindow.CurrentLanguage[61];
            Title = this.MainWindow.CurrentLanguage[230];
        }
        #endregion// CONSTRUCTOR

        #region// EVENT
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs after layout, once the label's height is measured, so the input grid goes 10
            // below the label. For example, label top 10 and height 40 put the grid at 60.
            this.grid_main.Margin = new Thickness(0, this.lbl_content.Margin.Top + this.lbl_content.RenderSize.Height + 10, 0, 0);
            this.Height = grid_main.Margin.Top + grid_main.Height + 35;
            this.txt_param.Focus();
        }

        private void bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            TryValidate();
        }

        public string GetParameter()
        {
            return this.txt_param.Text;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {            
            if (e.Key == Key.Enter)
            {
                // Marked handled so the Enter key does not also reach the focused text box.
                e.Handled = true;
                TryValidate();
            }
        }
        #endregion// EVENT

        #region// METHODS
        private bool TryValidate()
        {
            int n;
            bool isNumeric = int.TryParse(txt_param.Text, out n);
            if (isNumeric)
            {
                DialogResult = true;
            }
            else
            {
                MessageBox.Show(this.MainWindow.CurrentLanguage[233], Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            return true;
        }
        #endregion
    }
}
