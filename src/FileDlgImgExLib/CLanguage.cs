/*
 * Supplies the file dialog's UI text in French or English, picking the language once from the
 * installed UI culture. GetLabel fills the shared static dictionary on its first call, while it is
 * still empty, and then looks up the requested label. The dictionary keeps those strings for the
 * rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FileDlgImgExLib
{
    internal class CLanguage
    {
        /// <summary>
        /// Keys for every translatable string. Each value gets one entry in both language branches
        /// of CLanguageInit; a value missing from a branch makes GetLabel fall back to the enum
        /// name.
        /// </summary>
        internal enum eLanguageLabel
        {
            eCompatible,         //  Fichier Compatible
            eImage,              //  Image
            eArchive,            //  Archive
            eTousLesFichiers,    //  Tous les fichiers
            ePBimage,            //  *** Error reading image: 
            eOctects,            //  o
            eKiloOctects,        //  ko
            eMegaOctects,        //  Mo
            ePages,              //  p
            eSelectImage,        //  Sélectionner une image ou un album
            ePreview,            //  Aperçu
        };

        private static Dictionary<eLanguageLabel, string> m_dLabel = new Dictionary<eLanguageLabel, string>();

        /// <summary>
        /// Two-letter language code in upper case, stays empty until the first initialization; for
        /// example a culture code of "fr" becomes "FR".
        /// </summary>
        private static string m_sLng = "";

        #region PrivateMethod
        /// <summary>
        /// Must run only while m_dLabel is empty, because Dictionary.Add throws on a key already
        /// present and a second call would fail on the first label. Any language code other than
        /// "FR" takes the English branch.
        /// </summary>
        internal static void CLanguageInit()
        {
            if (m_sLng == "") m_sLng = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper();
            if (m_sLng == "FR")
            {
                m_dLabel.Add(eLanguageLabel.eCompatible, "Fichier compatible");
                m_dLabel.Add(eLanguageLabel.eImage, "Image");
                m_dLabel.Add(eLanguageLabel.eArchive, "Archive");
                m_dLabel.Add(eLanguageLabel.eTousLesFichiers, "Tous les fichiers");
                m_dLabel.Add(eLanguageLabel.ePBimage, "*** Problème de lecture de l'image : ");
                // Unit suffixes begin with a space, so appending one to a number gives text such
                // as "12 ko".
                m_dLabel.Add(eLanguageLabel.eOctects, " o");
                m_dLabel.Add(eLanguageLabel.eKiloOctects, " ko");
                m_dLabel.Add(eLanguageLabel.eMegaOctects, " Mo");
                m_dLabel.Add(eLanguageLabel.ePages, " p");
                m_dLabel.Add(eLanguageLabel.eSelectImage, "Sélectionner une image ou un album");
                m_dLabel.Add(eLanguageLabel.ePreview, "Aperçu");
             }
            else
            {
                m_dLabel.Add(eLanguageLabel.eCompatible, "Compatible file");
                m_dLabel.Add(eLanguageLabel.eImage, "Image");
                m_dLabel.Add(eLanguageLabel.eArchive, "Archive");
                m_dLabel.Add(eLanguageLabel.eTousLesFichiers, "All files");
                m_dLabel.Add(eLanguageLabel.ePBimage, "*** Error reading image: ");
                m_dLabel.Add(eLanguageLabel.eOctects, " B");
                m_dLabel.Add(eLanguageLabel.eKiloOctects, " KB");
                m_dLabel.Add(eLanguageLabel.eMegaOctects, " MB");
                m_dLabel.Add(eLanguageLabel.ePages, " p");
                m_dLabel.Add(eLanguageLabel.eSelectImage, "Select an image or a book");
                m_dLabel.Add(eLanguageLabel.ePreview, "Preview");
            }
        }
        #endregion

        #region PublicMethod
        // *****************************************************************************
        // Récupérer étiquette en fonction de la langue
        // en cas d'erreur retourne "???"
        // *****************************************************************************
        internal static string GetLabel(eLanguageLabel pLabel_I)
        {
            try
            {
                // An empty dictionary is the sign that labels have not been loaded yet, so loading
                // happens lazily on the first lookup.
                if (m_dLabel.Count == 0) CLanguageInit();

                string cLabel;
                m_dLabel.TryGetValue(pLabel_I, out cLabel);
                // TryGetValue leaves null for a key without an entry, so the enum name itself,
                // such as "ePreview", is returned instead of failing.
                if (cLabel == null) cLabel= pLabel_I.ToString();
                return cLabel;
            }
            catch (Exception)
            {
                // Any exception thrown by initialization or lookup ends here instead of reaching
                // the caller.
                return "???";
            }
        }
        #endregion
    }
}
