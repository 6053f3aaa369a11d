/*
 * Checks how Updating reads an update description file. A well-formed file fills Content with the
 * version and the French and English download links, while a missing or malformed file leaves
 * Content null without throwing. WriteFile writes the test files to the temp folder, and they are
 * deleted afterwards.
 */
using System.IO;
using EasyCreateCard4;
using Xunit;

namespace EasyCreateCard4.Tests
{
    public class UpdatingTests
    {
        /// <summary>
        /// Returns the path of a new temporary file holding the text, and the caller deletes it.
        /// </summary>
        private static string WriteFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ReadsVersionAndDownloadLinksOfAnUpdateFile()
        {
            string path = WriteFile(
                "<?xml version=\"1.0\"?>" +
                "<UpdatingContent>" +
                "<Version>4.3</Version>" +
                "<UpdateContentFR><DownloadLink>http://localhost/fr/setup.exe</DownloadLink><ReleaseDate>01/02/2026</ReleaseDate><Notes>Corrections</Notes></UpdateContentFR>" +
                "<UpdateContentEN><DownloadLink>http://localhost/en/setup.exe</DownloadLink><ReleaseDate>01/02/2026</ReleaseDate><Notes>Fixes</Notes></UpdateContentEN>" +
                "</UpdatingContent>");
            Updating updating = new Updating();

            updating.LoadUpdateFile(path);

            Assert.Equal("4.3", updating.Content.Version);
            Assert.Equal("http://localhost/fr/setup.exe", updating.Content.UpdateContentFR.DownloadLink);
            Assert.Equal("http://localhost/en/setup.exe", updating.Content.UpdateContentEN.DownloadLink);
            File.Delete(path);
        }

        [Fact]
        public void LeavesContentEmptyForAMissingOrMalformedFile()
        {
            // The text stops inside a closing tag, so the XML cannot be parsed.
            string malformed = WriteFile("<UpdatingContent><Version>4.3</Vers");
            Updating missingUpdate = new Updating();
            Updating malformedUpdate = new Updating();

            // Neither call is expected to throw; failure shows only as a null Content.
            missingUpdate.LoadUpdateFile(Path.Combine(Path.GetTempPath(), "no_such_update_file.xml"));
            malformedUpdate.LoadUpdateFile(malformed);

            Assert.Null(missingUpdate.Content);
            Assert.Null(malformedUpdate.Content);
            File.Delete(malformed);
        }
    }
}
