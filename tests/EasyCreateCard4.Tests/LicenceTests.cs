/*
 * Checks the licence string encryption. Each version name must come back unchanged from
 * DecryptString and must not be stored as plain text, and an empty stored value must never decrypt
 * to a paid version.
 */
using System.Security.Cryptography;
using EasyCreateCard4;
using Xunit;

namespace EasyCreateCard4.Tests
{
    public class LicenceTests
    {
        [Theory]
        [InlineData("FreeVersion")]
        [InlineData("FullVersion")]
        [InlineData("ProPlusVersion")]
        public void StoredLicenceValueRoundTrips(string version)
        {
            string stored = Utils.EncryptString(version);

            Assert.NotEqual(version, stored);
            Assert.Equal(version, Utils.DecryptString(stored));
        }

        [Fact]
        public void EmptyStoredValueIsNeverAPaidVersion()
        {
            string read;
            try
            {
                read = Utils.DecryptString("");
            }
            catch (CryptographicException)
            {
                read = null;
            }

            Assert.NotEqual("FullVersion", read);
            Assert.NotEqual("ProPlusVersion", read);
        }
    }
}
