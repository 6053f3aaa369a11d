/*
 * Collects a license key typed or pasted into five five-character boxes and activates it on a
 * background thread. Focus moves between the boxes as they fill or empty, and the validate button
 * is enabled only while every box holds five characters. Clicking the button joins the boxes into
 * the key field and starts SetLicenseCheck. That method exchanges files with the licensing server,
 * stores the version in the settings, and passes each status text and progress step to the window
 * through Dispatcher.Invoke. The worker ends in Reinit on failure or in Finalize on success, and
 * both of them abort the thread field.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.Threading;
using System.Xml.Serialization;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour Activation.xaml
    /// </summary>
    public partial class Activation : Window
    {
        /// <summary>
        /// Owner window that supplies the localized strings by numeric index and receives the
        /// activation flag set in Finalize.
        /// </summary>
        public MainWindow MainWindow { get; set; }

        /// <summary>
        /// The five key boxes in order, filled in Window_Loaded; OnKeyDown uses each box's position
        /// in this list to find its neighbours, so the list must exist before any key press.
        /// </summary>
        List<TextBox> texts;

        /// <summary>
        /// Worker started by bt_valid_Click; Reinit and Finalize abort it from the UI thread.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Twenty-five-character key built from the five boxes without separators; it is written on
        /// the UI thread before the worker starts and is then read by the worker.
        /// </summary>
        private string key;

        /// <summary>
        /// Delegate shapes for Dispatcher.Invoke, letting the worker pass a string or an integer to
        /// a UI-thread method.
        /// </summary>
        private delegate void DispatcherEvent(string arg);
        private delegate void ProgressBarValue(int arg);

        public Activation(MainWindow mnFile)
        {
            InitializeComponent();

            this.MainWindow = mnFile;

            LoadLanguage();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // All five boxes share the same handlers, so the button state and the focus rules are
            // identical for each of them.
            txt1.TextChanged += OnTextChanged;
            txt2.TextChanged += OnTextChanged;
            txt3.TextChanged += OnTextChanged;
            txt4.TextChanged += OnTextChanged;
            txt5.TextChanged += OnTextChanged;

            txt1.PreviewKeyDown += OnKeyDown;
            txt2.PreviewKeyDown += OnKeyDown;
            txt3.PreviewKeyDown += OnKeyDown;
            txt4.PreviewKeyDown += OnKeyDown;
            txt5.PreviewKeyDown += OnKeyDown;

            texts = new List<TextBox>();

            texts.Add(txt1);
            texts.Add(txt2);
            texts.Add(txt3);
            texts.Add(txt4);
            texts.Add(txt5);
        }

        #region Languages
        private void LoadLanguage()
        {
            Title = this.MainWindow.CurrentLanguage[200];
            lbl_validatingstate.Content = this.MainWindow.CurrentLanguage[203];
            lbl_state.Content = this.MainWindow.CurrentLanguage[204];

            this.txt_top.Text = this.MainWindow.CurrentLanguage[382];
            this.bt_buy.Content = this.MainWindow.CurrentLanguage[383];
            this.bt_valid.Content = this.MainWindow.CurrentLanguage[384];
            this.lbl_website.Content = this.MainWindow.CurrentLanguage[386];
        }
        #endregion

        #region Progress Bar

        /// <summary>
        /// Shows the bar's value as a percentage; the worker adds 25, then 50, then 25, so a
        /// complete run reaches 100 %.
        /// </summary>
        private void pb_validating_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            lbl_validatingvalue.Content = pb_validating.Value + " %";
        }

        #endregion

        #region TextBoxs
        /// <summary>
        /// Reads the clipboard, not the typed text, on each change of txt1. A 29-character text is
        /// split into the five boxes, skipping the one separator character after each group: the
        /// groups start at 0, 6, 12, 18 and 24, so "AAAAA-BBBBB-CCCCC-DDDDD-EEEEE" puts AAAAA in
        /// txt1 and EEEEE in txt5. Clipboard text of any other length leaves the boxes unchanged.
        /// </summary>
        private void txt1_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Clipboard.ContainsText())
                {
                    string b = Clipboard.GetText();
                    if (b.Length == 29)
                    {
                        this.txt1.Text = b.Substring(0, 5);
                        this.txt2.Text = b.Substring(6, 5);
                        this.txt3.Text = b.Substring(12, 5);
                        this.txt4.Text = b.Substring(18, 5);
                        this.txt5.Text = b.Substring(24, 5);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text of exactly five characters in all five boxes enables the button; a box that is
            // shorter or longer disables it.
            if (txt1.Text.Length == 5 && txt2.Text.Length == 5 && txt3.Text.Length == 5 && txt4.Text.Length == 5 && txt5.Text.Length == 5) bt_valid.IsEnabled = true;
            else bt_valid.IsEnabled = false;
        }

        /// <summary>
        /// Backspace in an empty box moves focus to the previous box, and any other key in a box
        /// that already holds five characters moves focus to the next one. Backspace in the first
        /// box and a key in the full last box have no neighbour to move to, so they leave focus in
        /// place.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            TextBox next = texts[texts.IndexOf((TextBox)sender)];
            if (((TextBox)sender).Text.Length == 0 && texts.IndexOf((TextBox)sender) - 1 >= 0 && e.Key == Key.Back)
            {
                next = texts[texts.IndexOf((TextBox)sender) - 1];
                next.Focus();
            }
            else if (((TextBox)sender).Text.Length == 5 && texts.IndexOf((TextBox)sender) + 1 < texts.Count && e.Key != Key.Back)
            {
                next = texts[texts.IndexOf((TextBox)sender) + 1];
                next.Focus();
            }
        }

        #endregion

        private void bt_buy_Click(object sender, RoutedEventArgs e)
        {
            // Passes the localized string at index 256 to Process.Start, so that string decides
            // what the shell opens.
            Process.Start(this.MainWindow.CurrentLanguage[256]);
        }

        private void bt_valid_Click(object sender, RoutedEventArgs e)
        {
            // The bar spins until the first AddProgressBarValue call, and the button stays
            // disabled unless Reinit enables it again.
            pb_validating.IsIndeterminate = true;
            bt_valid.IsEnabled = false;
            // The key is read here on the UI thread because WPF controls throw when accessed from
            // another thread.
            this.key = txt1.Text + txt2.Text + txt3.Text + txt4.Text + txt5.Text;
            thread = new Thread(new ThreadStart(this.SetLicenseCheck));
            thread.Start();
        }

        #region License Code Checking

        /// <summary>
        /// Runs on the worker thread, and every UI update goes through Dispatcher.Invoke, which
        /// waits until the UI thread has run the delegate. With no connection it goes straight to
        /// Reinit.
        /// </summary>
        private void SetLicenseCheck()
        {
            this.Dispatcher.Invoke(new Activation.DispatcherEvent(this.SetNewText), this.MainWindow.CurrentLanguage[258]);

            if (Utils.IsConnected())
            {
                this.Dispatcher.Invoke(new Activation.DispatcherEvent(this.SetNewText), this.MainWindow.CurrentLanguage[259]);
                this.Dispatcher.Invoke(new Activation.ProgressBarValue(this.AddProgressBarValue), 25);
                WebClient wcl = new WebClient();
                try
                {
                    // Downloading the remote key file checks that the key exists on the server; a
                    // WebException goes to Reinit, which shows the error and aborts this thread.
                    wcl.DownloadString(new Uri("http://licensing.example/seclic/" + this.key + ".ecclc"));
                }
                catch (WebException ex)
                {
                    this.Dispatcher.Invoke(new Activation.DispatcherEvent(this.Reinit), this.MainWindow.CurrentLanguage[260] + Environment.NewLine + this.MainWindow.CurrentLanguage[261] + ex.Message);
                }
                this.Dispatcher.Invoke(new Activation.DispatcherEvent(this.SetNewText), this.MainWindow.CurrentLanguage[262]);
                this.Dispatcher.Invoke(new Activation.ProgressBarValue(this.AddProgressBarValue), 50);
                // From here on, an empty activation file and a downloaded copy of the key file are
                // written under the local application data folder. The activation time is then
                // appended, the version saved, both files uploaded, and the remote key file
                // deleted.
                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/ECC4_Value"))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/ECC4_Value");
                }
                string currentlicactipath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/ECC4_Value/" + this.key + ".ecclu";
                FileStream f = File.Create(currentlicactipath);
                f.Close();
                string currentlicpath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/ECC4_Value/" + this.key + ".ecclc";
                try { wcl.DownloadFile(new Uri("http://licensing.example/seclic/" + this.key + ".ecclc"), currentlicpath); }
                catch { }

                // The timestamp is written as day/month/year followed by hours:minutes:seconds.
                string[] t = { "Activation Time : " + DateTime.Now.ToString("dd/MM/yyyy") + " - " + DateTime.Now.ToString("HH:mm:ss") };
                File.AppendAllLines(currentlicactipath, t);

                // The key always has 25 characters, so the first ten can always be taken. Keys
                // starting with these ten characters record ProPlusVersion and all others record
                // FullVersion, stored through Utils.EncryptString and persisted by Save.
                if (key.Substring(0, 10) == "ECCLCPPLCV") Properties.Settings.Default.totalVersion = Utils.EncryptString("ProPlusVersion");
                else Properties.Settings.Default.totalVersion = Utils.EncryptString("FullVersion");
                Properties.Settings.Default.Save();

                // The activation file goes to the activated folder and the downloaded key file
                // goes to the used folder; upload errors are not caught here.
                wcl.Credentials = new NetworkCredential("FTP_USER_PLACEHOLDER", "FTP_PASSWORD_PLACEHOLDER");
                wcl.UploadFile("ftp://ftp.licensing.example/www/easycreatecard/seclic/activated/" + this.key + ".ecclu", currentlicactipath);
                wcl.UploadFile("ftp://ftp.licensing.example/www/easycreatecard/seclic/used/" + this.key + ".ecclc", currentlicpath);

                // Deletes the remote key file at the same path the download above reads, so the
                // same key no longer passes that check; a failed delete is ignored.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://ftp.licensing.example/www/easycreatecard/seclic/" + this.key + ".ecclc");
                request.Method = WebRequestMethods.Ftp.DeleteFile;
                request.Credentials = new NetworkCredential("FTP_USER_PLACEHOLDER", "FTP_PASSWORD_PLACEHOLDER");
                try { request.GetResponse(); }
                catch { }
                // Local cleanup, where any failure is ignored.
                try
                {
                    File.Delete(currentlicactipath);
                    File.Delete(currentlicpath);
                    Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/ECC4_Value");
                }
                catch
                { }

                // The last 25 brings the bar to 100 before Finalize shows the success message,
                // marks the main window as activated and closes this window.
                this.Dispatcher.Invoke(new Activation.DispatcherEvent(this.SetNewText), this.MainWindow.CurrentLanguage[264]);
                this.Dispatcher.Invoke(new Activation.ProgressBarValue(this.AddProgressBarValue), 25);
                this.Dispatcher.Invoke(new Activation.DispatcherEvent(this.Finalize), this.MainWindow.CurrentLanguage[265]);

                return;
            }
            else this.Dispatcher.Invoke(new Activation.DispatcherEvent(this.Reinit), this.MainWindow.CurrentLanguage[263]);
        }

        #endregion

        #region Dispatcher Events

        private void SetNewText(string arg)
        {
            lbl_state.Content = arg;
        }

        /// <summary>
        /// Adds to the current value instead of setting it, so the steps 25, 50 and 25 accumulate.
        /// </summary>
        private void AddProgressBarValue(int arg)
        {
            this.pb_validating.IsIndeterminate = false;
            this.pb_validating.Value += arg;
        }

        /// <summary>
        /// Runs on the UI thread while the worker waits in Dispatcher.Invoke; it resets the bar,
        /// the button and the state label before aborting the worker.
        /// </summary>
        private void Reinit(string arg)
        {
            MessageBox.Show(arg, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            pb_validating.Value = 0;
            bt_valid.IsEnabled = true;
            this.pb_validating.IsIndeterminate = false;
            this.lbl_state.Content = this.MainWindow.CurrentLanguage[204];
            thread.Abort();
        }

        /// <summary>
        /// Sets IsActivated on the main window before aborting the worker and closing.
        /// </summary>
        private void Finalize(string arg)
        {
            MessageBox.Show(arg, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Information);
            this.bt_valid.IsEnabled = false;
            this.MainWindow.IsActivated = true;
            this.thread.Abort();
            this.Close();
        }

        #endregion

        #region Labels Effects

        private void lbl_website_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start(this.MainWindow.CurrentLanguage[257]);
        }

        private void lbl_website_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering uses a lighter blue than the normal colour that MouseLeave restores.
            this.lbl_website.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 206, 255));
        }

        private void lbl_website_MouseLeave(object sender, MouseEventArgs e)
        {
            this.lbl_website.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 160, 209));
        }

        #endregion
    }
}
