using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace EasyCreateCard4
{
    /// <summary>
    /// Classe de mise à jour du programme.
    /// </summary>
    public sealed class Updating
    {
        #region Variables

        private XmlSerializer xml;
        #endregion

        #region Properties

        /// <summary>
        /// Obtient le contenu de mise à jour trouvé.
        /// </summary>
        public UpdatingContent Content { get; private set; }

        #endregion
        
        /// <summary>
        /// Any failure (missing file, unreadable or invalid XML) is swallowed. Content then keeps
        /// its previous value, or null if nothing ever loaded, so callers have to check it.
        /// </summary>
        public void LoadUpdateFile(string fileName)
        {
            try
            {
                // Ouvre le fichier en lecture seule.
                using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    // Initialise un serializer xml.
                    xml = new XmlSerializer(typeof(UpdatingContent));
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // With DTDs prohibited, a DOCTYPE makes the reader throw, and the empty catch
                    // absorbs it. The null resolver stops external resources from being fetched.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(fs, settings))
                    {
                        // Désérialise le document à l'aide du serializer.
                        Content = (UpdatingContent)xml.Deserialize(reader);
                    }
                }
            }
            catch { }
        }
    }
    #region XmlSerialization

    /// <summary>
    /// Décrit les informations de la mise à jour.
    /// </summary>
    public sealed class UpdatingContent
    {
        /// <summary>
        /// Obtient ou définit la version du logiciel mis à jour.
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// XmlSerializer handles public fields like properties, so these member names are the
        /// element names the update file must use.
        /// </summary>
        public UpdateContent UpdateContentFR;
        public UpdateContent UpdateContentEN;
    }
    #endregion
    public class UpdateContent
    {
        public string DownloadLink { get; set; }
        public string ReleaseDate { get; set; }
        public string Notes { get; set; }
    }
}
