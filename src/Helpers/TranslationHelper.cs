/*
 * Loads the embedded JSON translation lists into a dictionary keyed by language code, then looks
 * up text by key for CurrentLanguageCode. The static constructor fills the dictionary before first
 * use, so setting the code beforehand is not required. Translate falls back to returning the key
 * itself when the code has no list, the key has no entry, or the entry's content is empty.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace welsavo.Upgrader.Helpers
{
    /// <summary>
    /// 多语言帮助类
    /// </summary>
    internal class TranslationHelper
    {
        /// <summary>
        /// 是否是中文
        /// </summary>
        public static bool IsChinese => CurrentLanguageCode == "zh-CN";

        /// <summary>
        /// 当前多语言Code
        /// </summary>
        public static string CurrentLanguageCode { get; set; }

        static TranslationHelper()
        {
            languageDic = new Dictionary<string, List<Translation>>();
            Init();
        }
        private static void Init()
        {
            InitResourceByName("welsavo.Upgrader.Resources.lang.Chinese.json");
            InitResourceByName("welsavo.Upgrader.Resources.lang.English.json");
        }
        /// <summary>
        /// 多语言翻译
        /// </summary>
        public static string Translate(string key)
        {
            try
            {
                if (string.IsNullOrEmpty(key))
                {
                    return string.Empty;
                }
                // A code with no loaded list, or a null code, makes the indexer throw; the catch
                // below then returns the key.
                var val = languageDic[CurrentLanguageCode].FirstOrDefault(x => x.Key == key)?.Content;
                if (string.IsNullOrEmpty(val))
                {
                    return key;
                }
                else
                {
                    return val;
                }
            }
            catch (Exception)
            {
                return key;
            }
        }
        private static void InitResourceByName(string name)
        {
            using (var stream = ResourceHelper.GetManifestResourceStream(name))
            {
                if (stream != null)
                {
                    using (var sr = new StreamReader(stream))
                    {
                        var result = JsonConvert.DeserializeObject<List<Translation>>(sr.ReadToEnd());
                        // The first entry's Content is the dictionary key for the whole list, so a
                        // list whose first entry holds "zh-CN" is what IsChinese matches.
                        var languageCode = result[0].Content;
                        // A later file with the same code is skipped, so the first list loaded
                        // keeps that code.
                        if (!languageDic.ContainsKey(languageCode))
                        {
                            languageDic.Add(languageCode, result);
                        }
                    }
                }
            }
        }
        #region 多语言
        private static Dictionary<string, List<Translation>> languageDic;
        #endregion
    }
}
