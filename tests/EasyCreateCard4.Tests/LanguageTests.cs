/*
 * Checks that the French and English string tables, once initialized, each hold 403 entries and
 * none are null, so every index from 0 to 402 that the windows read resolves.
 */
using EasyCreateCard4;
using Xunit;

namespace EasyCreateCard4.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void BothStringTablesHoldEveryEntryTheInterfaceIndexes()
        {
            Language languages = new Language();
            languages.InitializeLanguages();

            Assert.Equal(403, languages.FrenchTextes.Length);
            Assert.Equal(403, languages.EnglishTextes.Length);
            Assert.All(languages.FrenchTextes, Assert.NotNull);
            Assert.All(languages.EnglishTextes, Assert.NotNull);
        }
    }
}
