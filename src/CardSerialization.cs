/*
 * Saves and loads a card as XML by serializing a CardSerializationElements object on a worker
 * thread. SaveCard and LoadCard open the file on the calling thread and store the stream in the
 * shared fs field. They then start a thread that reads or writes that stream and closes it when
 * done. Element data is gathered from or applied to the window through
 * MainWindow.Dispatcher.Invoke, while the XML work runs on the worker.
 */
using System.IO;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using System;

namespace EasyCreateCard4
{
    public sealed class CardSerialization
    {
        #region Vars

        /// <summary>
        /// Replaced by a freshly deserialized object on each load, so its MainWindow and Serializer
        /// are assigned again there.
        /// </summary>
        private CardSerializationElements elements;
        private XmlSerializer xml;
        /// <summary>
        /// Opened by SaveCard or LoadCard and closed by the worker thread they start, or by their
        /// catch blocks when opening or starting fails.
        /// </summary>
        private FileStream fs;

        #endregion

        #region Properties

        public MainWindow MainWindow { get; set; }

        #endregion

        #region Constructor
        public CardSerialization(MainWindow main)
        {
            this.MainWindow = main;
            elements = new CardSerializationElements();
            elements.MainWindow = this.MainWindow;
        }

        #endregion

        #region Save/Open Functions

        public void SaveCard(string path)
        {
            try
            {
                // An existing file is deleted first, so the card is written into a new empty file.
                if (File.Exists(path)) File.Delete(path);
                fs = File.Create(path);
                        try
                        {
                            Thread thr = new Thread(new ThreadStart(this.ThrSaveCard));
                            thr.Start();
                        }
                        catch (Exception exc)
                        {
                            fs.Close();
                            MessageBox.Show(this.MainWindow.CurrentLanguage[196] + Environment.NewLine + Environment.NewLine + exc.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
                        }
            }
            catch (Exception exc)
            {
                // Reached when deleting, creating or opening fails; the message combines the
                // localized text with the exception's own text.
                if (fs != null) fs.Close();
                MessageBox.Show(this.MainWindow.CurrentLanguage[196] + Environment.NewLine + Environment.NewLine + exc.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void LoadCard(string path)
        {
            try
            {
                fs = File.Open(path, FileMode.Open);
                try
                {
                    // The current card is cleared and the left menus reset on the calling thread
                    // before the worker starts, so a failed load leaves an empty card.
                    this.MainWindow.Card.ClearAll();
                    this.MainWindow.ShowLeftMenus(null);

                    Thread thr = new Thread(new ThreadStart(this.ThrLoadCard));
                    thr.Start();
                }
                catch (Exception exc)
                {
                    fs.Close();
                    MessageBox.Show(this.MainWindow.CurrentLanguage[197] + Environment.NewLine + Environment.NewLine + exc.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception exc)
            {
                if (fs != null) fs.Close();
                MessageBox.Show(this.MainWindow.CurrentLanguage[197] + Environment.NewLine + Environment.NewLine + exc.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region Threads

        void ThrSaveCard()
        {
            try
            {
                // UpdateElements runs on the window's dispatcher thread, and Invoke waits for it,
                // so the elements are filled in before serialization starts.
                this.MainWindow.Dispatcher.Invoke(new Action(elements.UpdateElements));
                xml = new XmlSerializer(typeof(CardSerializationElements));
                xml.Serialize(fs, elements);
            }
            catch (Exception exc)
            {
                MessageBox.Show(this.MainWindow.CurrentLanguage[196] + Environment.NewLine + Environment.NewLine + exc.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Closes the stream whether or not serialization succeeded.
            fs.Close();
        }

        void ThrLoadCard()
        {
            try
            {
                xml = new XmlSerializer(typeof(CardSerializationElements));

                // The new object replaces elements, so its window and serializer references are
                // set again before LoadElements runs on the dispatcher thread.
                elements = (CardSerializationElements)xml.Deserialize(fs);
                elements.MainWindow = this.MainWindow;
                elements.Serializer = this;

                this.MainWindow.Dispatcher.Invoke(new Action(elements.LoadElements));

            }
            catch (Exception exc)
            {
                MessageBox.Show(this.MainWindow.CurrentLanguage[197] + Environment.NewLine + Environment.NewLine + exc.Message, Utils.ProjectName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }

            fs.Close();
        }

        #endregion
    }
}
