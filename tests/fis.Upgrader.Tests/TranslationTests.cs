/*
 * Checks that Translate returns the text for the current language code, and gives back the key
 * itself for an unknown key, an empty key, or a language code with no texts.
 */
using welsavo.Upgrader.Helpers;
using Xunit;

namespace welsavo.Upgrader.Tests
{
    public class TranslationTests
    {
        [Fact]
        public void TranslateUsesFileOfCurrentLanguageElseKey()
        {
            TranslationHelper.CurrentLanguageCode = "zh-CN";
            Assert.Equal("升级完成", TranslationHelper.Translate("UpdateFinished"));

            TranslationHelper.CurrentLanguageCode = "en-US";
            Assert.Equal("Update finished", TranslationHelper.Translate("UpdateFinished"));
            Assert.Equal("NoSuchKey", TranslationHelper.Translate("NoSuchKey"));
            Assert.Equal(string.Empty, TranslationHelper.Translate(""));

            TranslationHelper.CurrentLanguageCode = "fr-FR";
            Assert.Equal("UpdateFinished", TranslationHelper.Translate("UpdateFinished"));
        }
    }
}
