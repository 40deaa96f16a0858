/*
 * Chooses an ILabeler by language code and keeps it in static state. Setup only stores the code.
 * The first read of Get builds the matching labeler and caches it, so Setup must run before that
 * first read. A later Setup call changes _lang but not the cached labeler.
 */
using System;

namespace Alreren.NetConfigurator.Globalization
{
    public class Labeler
    {
        private static ILabeler _labeler;

        private static string _lang;

        #region Costruttori

        private Labeler(string lang)
        {
            _lang = lang;
        }

        #endregion

        public static Labeler Setup(string lang)
        {
            return new Labeler(lang);
        }

        public static Labeler Setup()
        {
            return Setup(string.Empty);
        }

        public static ILabeler Get
        {
            get
            {
                if (_labeler == null)
                    InitializeLabeler();

                return _labeler;
            }
        }

        #region Metodi Privati

        private static void InitializeLabeler()
        {
            if (string.IsNullOrEmpty(_lang))
                _lang = string.Empty;

            // Matching ignores case, so "IT" and "Ger" both work. A code that is null, empty or
            // unknown falls back to the English labeler.
            switch (_lang.ToLower())
            {
                case "it":
                case "ita":
                    _labeler = new ItalianLabeler();
                    break;
                case "en":
                case "eng":
                    _labeler = new EnglishLabeler();
                    break;
                case "de":
                case "ger":
                    _labeler = new GermanLabeler();
                    break;
                default:
                    _labeler = new EnglishLabeler();
                    break;
            }
        }

        #endregion
    }
}
