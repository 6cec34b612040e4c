using System;
using System.Collections.Generic;
using System.IO;

namespace PELDEBEX.Client.Language
{
    public delegate void LanguageChangedDlg(object sender, string newLanguage);

    public enum StringType
    {
        SUMMARY, EMAIL, SCHEDULER, RESOURCE, SALE, TICKET, PURCHASE, WAYBILL, DISPATCH, ROSTER, SMS
    }

    /// <summary>Strings of the current language, from the tables in Language\*.txt (key=value lines).</summary>
    public static class LanguageService
    {
        private static LanguageChangedDlg s_languageChanged;
        private static Dictionary<string, string> s_strings = Load("en");

        public static event LanguageChangedDlg LanguageChanged
        {
            add => s_languageChanged += value;
            remove => s_languageChanged -= value;
        }

        public static event LanguageChangedDlg OnLanguageChanged
        {
            add => s_languageChanged += value;
            remove => s_languageChanged -= value;
        }

        public static string GetString(string key) => s_strings.TryGetValue(key, out var text) ? text : key;

        public static string GetString(StringType type) => GetString(type.ToString());

        /// <summary>Loads the table of the language (en, de) and tells every subscriber once.</summary>
        public static void ChangeLanguage(string language)
        {
            s_strings = Load(language);
            s_languageChanged?.Invoke(null, language);
        }

        private static Dictionary<string, string> Load(string language)
        {
            var stream = typeof(LanguageService).Assembly.GetManifestResourceStream("Language." + language)
                ?? throw new ArgumentException("No strings table for language " + language, nameof(language));
            var strings = new Dictionary<string, string>();
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var split = line.IndexOf('=');
                    if (split > 0)
                    {
                        strings[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
            return strings;
        }
    }

    /// <summary>Names of items in the current language.</summary>
    public static class ItemName
    {
        public static string TaskPlural => LanguageService.GetString("Common.Entity.TaskPlural");

        public static string OpportunityPlural => LanguageService.GetString("Common.Entity.OpportunityPlural");

        public static string InvoicePlural => LanguageService.GetString("Common.Entity.InvoicePlural");
    }
}
