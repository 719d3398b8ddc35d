// Stand-in for the online translation service, which cannot be had here: it translates nothing and
// says so.
using System;

namespace TranslationService
{
    public static class Translator
    {
        /// <summary>
        /// text in the language named by toLanguage.
        /// </summary>
        public static string Translate(string text, string toLanguage)
        {
            throw new NotSupportedException("No translation service is available.");
        }
    }
}
