// Stand-in for the Gettext.Cs library, written from its callers: only the members the program
// calls. Texts are looked up in the gettext catalogue Optimist/<lang>.po beside the program, where
// <lang> is the two-letter name of the current UI culture. "Beside the program" is the base folder
// of the application domain, as the program finds its plug-ins and help texts (under a test host
// the test folder, also when the assemblies run from shadow copies).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Gettext.Cs
{
    public static class Strings
    {
        private static readonly Dictionary<string, Dictionary<string, string>> _catalogues =
            new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// The translation of text (or text itself), formatted with args when there are any.
        /// </summary>
        public static string T(string text, params object[] args)
        {
            string translated;
            if (!Catalogue().TryGetValue(text, out translated))
                translated = text;
            return args != null && args.Length > 0 ? string.Format(translated, args) : translated;
        }

        /// <summary>
        /// The translation of msgid when the catalogue has one, else fallback.
        /// </summary>
        public static string mpT(string msgid, string fallback)
        {
            string translated;
            return Catalogue().TryGetValue(msgid, out translated) ? translated : fallback;
        }

        private static Dictionary<string, string> Catalogue()
        {
            string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            lock (_catalogues)
            {
                Dictionary<string, string> catalogue;
                if (!_catalogues.TryGetValue(lang, out catalogue))
                {
                    string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Optimist", lang + ".po");
                    catalogue = File.Exists(file) ? Read(file) : new Dictionary<string, string>();
                    _catalogues[lang] = catalogue;
                }
                return catalogue;
            }
        }

        private static Dictionary<string, string> Read(string file)
        {
            var catalogue = new Dictionary<string, string>();
            StringBuilder msgid = null, msgstr = null, current = null;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("msgid "))
                {
                    Add(catalogue, msgid, msgstr);
                    msgid = current = new StringBuilder(Unquote(line.Substring(6)));
                    msgstr = null;
                }
                else if (line.StartsWith("msgstr "))
                    msgstr = current = new StringBuilder(Unquote(line.Substring(7)));
                else if (line.StartsWith("\""))
                    current?.Append(Unquote(line));
                else if (line.Length > 0 && !line.StartsWith("#"))
                    current = null; // msgctxt, msgid_plural, msgstr[n]: not used by the program
            }
            Add(catalogue, msgid, msgstr);
            return catalogue;
        }

        private static void Add(Dictionary<string, string> catalogue, StringBuilder msgid, StringBuilder msgstr)
        {
            // The header has an empty msgid; an empty msgstr means untranslated.
            if (msgid != null && msgid.Length > 0 && msgstr != null && msgstr.Length > 0)
                catalogue[msgid.ToString()] = msgstr.ToString();
        }

        private static string Unquote(string quoted)
        {
            quoted = quoted.Trim();
            var text = new StringBuilder();
            for (int i = 1; i < quoted.Length - 1; i++)
            {
                char c = quoted[i];
                if (c == '\\' && i + 1 < quoted.Length - 1)
                {
                    c = quoted[++i];
                    switch (c)
                    {
                    case 'n': c = '\n'; break;
                    case 't': c = '\t'; break;
                    case 'r': c = '\r'; break;
                    }
                }
                text.Append(c);
            }
            return text.ToString();
        }
    }
}
