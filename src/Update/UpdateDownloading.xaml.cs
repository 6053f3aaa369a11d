using System;
using System.Windows;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;

namespace EasyCreateCard4
{
    /// <summary>
    /// Logique d'interaction pour UpdateDownloading.xaml
    /// </summary>
    public partial class UpdateDownloading : Window
    {
        // Logiciel
        public Updating Update { get; set; }
        public UpdateForm UpdateForm { get; set; }
        public MainWindow MainWindow { get; set; }

        // Variables globales
        Thread th; // Ce thread servira à lancer le téléchargement de l'installeur en arrière plan
        DispatcherTimer tim_estim; // Ce timer servira à mettre à jour le temps estimé de l'installation

        DispatcherTimer tim_delete; // Ce serait à supprimer de l'ordinateur l'installeur du logiciel au cas où l'utilisateur à cliquer sur Annuler...
        double mainReceived;
        double mainTotal;
        double previousData;
        string downloadLocation = "";
        string desc = "";
        string outputName = "";
        bool downloadUpdate = true;

        WebClient wb;
        public bool allowClose;
        public bool workCompleted = false;

        /// <summary>
        /// Initialisé lorsque l'utilisateur télécharge une mise à jour.
        /// </summary>
        /// <param name="main">Fenêtre principale du logiciel.</param>
        /// <param name="form">Fenêtre secondaire du logiciel.</param>
        /// <param name="content">Contenu des informations de la mise à jour.</param>
        /// <param name="linkToDownload">Lien de téléchargement (doit être direct, pas de redirection!).</param>
        /// <param name="description">Description brève du téléchargement (sera affiché en en-tête dans la fenêtre).</param>
        public UpdateDownloading(MainWindow main, UpdateForm form, Updating content, string linkToDownload, string description)
        {
            InitializeComponent();
            this.MainWindow = main;
            this.UpdateForm = form;
            this.Update = content;
            this.downloadLocation = linkToDownload;
            this.desc = description;
        }

        /// <summary>
        /// Initialisé lors que l'utilisateur télécharge des éléments autres que le logiciel.
        /// </summary>
        /// <param name="main">Fenêtre principale du logiciel.</param>
        /// <param name="linkToDownload">Lien de téléchargement (doit être direct, pas de redirection!).</param>
        /// <param name="description">Description brève du téléchargement (sera affiché en en-tête dans la fenêtre).</param>
        /// <param name="localName">Nom de l'élément qui sera téléchargé.</param>
        public UpdateDownloading(MainWindow main, string linkToDownload, string description, string localName)
        {
            InitializeComponent();
            this.MainWindow = main;
            // This constructor saves to outputName and opens the file without asking once it is
            // done; UpdateForm stays null.
            this.downloadUpdate = false;
            this.downloadLocation = linkToDownload;
            this.desc = description;
            this.outputName = localName;
        }

        // Lors du chargement de la fenêtre...
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = MainWindow.CurrentLanguage[364];

            lbl_top.Content = desc;
            lbl_dlspeed.Content = MainWindow.CurrentLanguage[367];

            // On configurer le timer pour calculer le temps estimé
            tim_estim = new DispatcherTimer();
            tim_estim.Interval = new TimeSpan(0, 0, 1);
            tim_estim.Tick += new EventHandler(tim_estim_Tick);
            tim_estim.Start();

            // On configure le timer supprimant ce fameux installeur en cas d'annulation.
            tim_delete = new DispatcherTimer();
            // No Interval is set, so once Window_Closing starts it, the tick runs on the next
            // dispatcher pass, after the closing handler has returned.
            tim_delete.Tick += new EventHandler(tim_delete_Tick);

            // On configure le thread du téléchargement ainsi que les events du webclient
            th = new Thread(StartDownload);
            wb = new WebClient();
            wb.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wb_DownloadProgressChanged);
            wb.DownloadFileCompleted += new AsyncCompletedEventHandler(wb_DownloadFileCompleted);
            // DownloadFileAsync returns at once. Because it is started off the UI thread, its
            // events may arrive off the UI thread, so the handlers go through Dispatcher.Invoke.
            th.Start(); // lançons le téléchargement!
        }

        private void wb_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // tâchache des octets du fichier téléchargé... (en temps réel)
            Dispatcher.Invoke(new Action<int>(UpdateValue), (e.ProgressPercentage));
            Dispatcher.Invoke(new Action<long, long>(UpdateValueOctets), e.BytesReceived, e.TotalBytesToReceive);
        }

        // Lorsque le téléchargement a été finalisé (et pas terminé à 100% ou lorsqu'il n'y a pas de connexion Internet!!)
        private void wb_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Only a full, error-free, uncancelled download counts as finished; mainTotal and
            // mainReceived come from the last progress report. Otherwise nothing happens here and
            // the window stays open.
            if (e.Error == null && !e.Cancelled && mainTotal == mainReceived)
            {
                this.workCompleted = true;
                Dispatcher.Invoke(new Action(AskForInstallUpdate));
            }
           
        }

        // évènement lié au timer qui affiche le temps ecoulé (et la vitesse de téléchargement)
        private void tim_estim_Tick(object sender, EventArgs args)
        {
            // The timer ticks every second, so bytecount is bytes per second and timeleft is
            // seconds at that rate: 6 MiB left at 2 MiB/s gives 3.0. With no progress the division
            // is NaN or infinite, and the old text stays.
            double bytecount = mainReceived - previousData;
            previousData = mainReceived;
            double timeleft = mainTotal - (mainReceived);
            timeleft = timeleft / bytecount;
            if (!double.IsNaN(timeleft) && !double.IsInfinity(timeleft))
                lbl_timeelapsed.Content = timeleft.ToString("0.0") + MainWindow.CurrentLanguage[366];
            // Speed in MiB per second: 1,572,864 bytes in one tick shows 1.50.
            double speed = (bytecount) / (1024 * 1024);
            lbl_dlspeed_value.Content = speed.ToString("0.00") + " Mo/s";
        }

        // Ce timer sert à supprimer l'installeur téléchargé si l'utilisateur l'annule.
        private void tim_delete_Tick(object sender, EventArgs args)
        {
            // Stopped first so the cleanup runs once. workCompleted keeps a finished download on
            // disk when the window is closed afterwards.
            tim_delete.Stop();
            tim_estim.Stop();
            if (!workCompleted)
            {
                // Must match the paths used in StartDownload and AskForInstallUpdate.
                string setup = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ECC4\\" + (this.downloadUpdate ? "setup_easy_create_card.exe" : this.outputName);
                if (File.Exists(setup))
                    File.Delete(setup);
            }
            this.allowClose = true;
            if (UpdateForm != null)
            {
                this.UpdateForm.Close();
            }
            this.Close();
        }

        // Cette méthode commence le téléchargement de l'installeur.
        private void StartDownload()
        {
            if(this.downloadUpdate)
                wb.DownloadFileAsync(new Uri(downloadLocation), Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ECC4\\setup_easy_create_card.exe");
            else
                wb.DownloadFileAsync(new Uri(downloadLocation), Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ECC4\\" + this.outputName);
        }

        // Une fois l'installeur téléchargé, l'utilisateur peut à présent exécuter l'installeur.
        private void AskForInstallUpdate()
        {
            if (this.downloadUpdate)
            {
                if (MessageBox.Show(MainWindow.CurrentLanguage[368], Utils.ProjectName(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ECC4\\setup_easy_create_card.exe");
                    // Ends this process at once after starting the installer; no closing handlers
                    // run.
                    Process.GetCurrentProcess().Kill();
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ECC4\\" + this.outputName);
                this.Close();
            }
        }

        // Ces méthodes si dessous mettent à jour les propriétés de la fenêtre et du Webclient.
        private void UpdateValue(int value)
        {
            pb_value.Value = value;
            lbl_value.Content = value.ToString() + " %";
        }

        private void UpdateValueOctets(long received, long total)
        {
            this.mainTotal = total;
            this.mainReceived = received;
            // 1048576 bytes is one MiB, so 5,242,880 received shows 5.00.
            double r = (double)received / 1048576;
            double t = (double)total / 1048576;
            lbl_octets.Content = r.ToString("0.00") + " Mo" + MainWindow.CurrentLanguage[365] + t.ToString("0.00") + " Mo";
        }

        // Lorsque l'utilisateur ferme la fenêtre...
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The first close is cancelled; it stops the download and starts tim_delete, whose
                // tick sets allowClose and closes again. On that second pass wb is already null,
                // the exception lands in the empty catch, and because allowClose is true the
                // window closes.
                if (!allowClose)
                {
                    e.Cancel = true;
                }
                wb.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(wb_DownloadProgressChanged);
                wb.CancelAsync();
                wb.Dispose();
                wb = null;
                lbl_top.Content = MainWindow.CurrentLanguage[369];
                tim_delete.Start();
            }
            catch 
            {
            }
        }
    }
}
