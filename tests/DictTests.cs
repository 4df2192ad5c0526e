/*
 * Checks that Dict.Get picks the text by Dict.language and returns the key itself when a key or
 * language has no entry.
 */
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class DictTests
    {
        [Fact]
        public void Get_GivesTextOfTheLanguage_AndFallsBackToTheName()
        {
            try {
                Dict.language = "en";
                Assert.Equal("Target Folder", Dict.Get("btnTargetFolder"));
                Dict.language = "de";
                Assert.Equal("Zielordner", Dict.Get("btnTargetFolder"));
                Assert.Equal("", Dict.Get("9"));
                Assert.Equal("noSuchText", Dict.Get("noSuchText"));
                Dict.language = "fr";
                Assert.Equal("btnTargetFolder", Dict.Get("btnTargetFolder"));
            }
            finally {
                // Restores the shared static language so later tests see English texts.
                Dict.language = "en";
            }
        }
    }
}
