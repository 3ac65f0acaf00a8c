/*
 * One key and its translated text, as deserialized from a language JSON file.
 */
namespace welsavo.Upgrader.Helpers
{
    internal class Translation
    {
        public string Key { get; set; }

        public string Content { get; set; }
    }
}
