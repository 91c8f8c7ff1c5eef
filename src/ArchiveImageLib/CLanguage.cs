/*
 * Supplies UI text in French when the installed UI language is French and in English otherwise,
 * filling a static dictionary lazily on the first GetLabel call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ArchiveImageLib
{
    class CLanguage
    {
        internal enum eLanguageLabel
        {
            eMotDePasse,
        };

        private static Dictionary<eLanguageLabel, String> m_dLabel = new Dictionary<eLanguageLabel, String>();
        private static String m_sLng = "";

        internal static void CLanguageInit()
        {
            // Only an empty code is replaced, and only FR selects French; any other culture gets
            // English.
            if (m_sLng == "")
                m_sLng = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper();
            if (m_sLng == "FR")
            {
                m_dLabel.Add(eLanguageLabel.eMotDePasse, "Mot de passe requis :");
            }
            else
            {
                m_dLabel.Add(eLanguageLabel.eMotDePasse, "Password needed:");
            }
        }

        internal static String GetLabel(eLanguageLabel pLabel_I)
        {
            String lResult;

            // Initialisation runs only while the dictionary is empty, so each label is added once.
            if (m_dLabel.Count == 0)
                CLanguageInit();

            m_dLabel.TryGetValue(pLabel_I, out lResult);
            // A label with no text falls back to its enum name, for example eMotDePasse.
            if (lResult == null)
                lResult = pLabel_I.ToString();
            return lResult;
        }
    }
}
