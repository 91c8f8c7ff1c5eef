/*
 * Supplies interface labels in French or English from a static dictionary keyed by eLanguageLabel.
 * The language is taken once from the installed UI culture's two-letter code: only FR selects
 * French, and any other code selects English. GetLabel fills the dictionary on its first call,
 * then returns the label for a key, or the key's enum name when no label is stored. All state is
 * static, so every caller shares one language for the life of the process.
 */
using System;
using System.Collections.Generic;

using System.Globalization;

//=====================================================================================================================
namespace LireBD
//=====================================================================================================================
{

   //==================================================================================================================

   internal class CLanguage
   {
      
      /// <summary>
      /// Filled once by CLanguageInit; an empty dictionary is what tells GetLabel that
      /// initialisation has not run yet.
      /// </summary>
      static Dictionary<eLanguageLabel, string> m_dLabel = new Dictionary<eLanguageLabel,string>();
      /// <summary>
      /// Uppercase two-letter language code. The empty string means not yet detected, so
      /// CLanguageInit reads the culture only while it is empty.
      /// </summary>
      static string m_sLng = "";

      /// <summary>
      /// Both language branches add an entry for every member listed here. A member added without
      /// entries falls back to its own name in GetLabel.
      /// </summary>
      internal enum eLanguageLabel
      {
         eDefilement,
         eDef0,
         eDef1,
         eDef2,
         eSautPage,
         ePas,
         ePas0,
         ePas1,
         ePas2,
         eAlignement,
         eAlig0,
         eAlig1,
         eAlig2,
         eBoutonMilieu,
         eBoutonMilieu0,
         eBoutonMilieu1,
         eBoutonMilieu2,
         eZoom,
         eCursorPE,
         eCouleur,
         eTrans,
         eInfo,
         eIniFile,
         eOK,
         eAnnuler,
         eSave,
         eSaveQuestion,
         eOuvrir,
         ePleinEcran,
         eOptions,
         eMarquerPage,
         eReprise,
         eQuitter,
         eCompatible,
         eImage,
         eArchive,
         eTousLesFichiers,
         ePBimage,
         eIndex,
         eModeSimple,
         eRepriseAuto,
         eRepriseAutoMissing,
         eGoto,
         eAutocrop,
         eTransitionImage,
         eCentreV,
         eInvCom,
         eColorImg,
         eInvMol,
         eTrans0,
         eTrans1,
         eTrans2,
         eTrans3,
         eFade
      };

      /// <summary>
      /// Uses Dictionary.Add, which throws ArgumentException on a key that is already present, so
      /// it must run only once. GetLabel calls it only while the dictionary is empty.
      /// </summary>
      internal static void CLanguageInit()
      {
         if (m_sLng == "")
         {
            // InstalledUICulture is the language of the Windows installation, not the user's
            // current UI setting. Example: an installed culture fr-CA gives fr, uppercased to FR,
            // which selects the French labels; de gives DE and falls to English.
            m_sLng = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper();
         }

         // The comparison is exact and case-sensitive, which is why the code is uppercased above.
         if (m_sLng == "FR")
         {
            m_dLabel.Add(eLanguageLabel.eDefilement, "Défilement du pas :");
            m_dLabel.Add(eLanguageLabel.eDef0, "aucun");
            m_dLabel.Add(eLanguageLabel.eDef1, "rapide");
            m_dLabel.Add(eLanguageLabel.eDef2, "lent");
            m_dLabel.Add(eLanguageLabel.eSautPage, "Saut de page :");
            m_dLabel.Add(eLanguageLabel.ePas, "Pas :");
            m_dLabel.Add(eLanguageLabel.ePas0, "petit");
            m_dLabel.Add(eLanguageLabel.ePas1, "moyen");
            m_dLabel.Add(eLanguageLabel.ePas2, "grand");
            m_dLabel.Add(eLanguageLabel.eAlignement, "Alignement :");
            m_dLabel.Add(eLanguageLabel.eAlig0, "gauche");
            m_dLabel.Add(eLanguageLabel.eAlig1, "centre");
            m_dLabel.Add(eLanguageLabel.eAlig2, "droit");
            m_dLabel.Add(eLanguageLabel.eBoutonMilieu, "Bouton du milieu :");
            m_dLabel.Add(eLanguageLabel.eBoutonMilieu0, "ouvrir fichier");
            m_dLabel.Add(eLanguageLabel.eBoutonMilieu1, "plein écran");
            m_dLabel.Add(eLanguageLabel.eBoutonMilieu2, "afficher les options");
            m_dLabel.Add(eLanguageLabel.eZoom, "Zoom :");
            // The embedded line break splits this label over two lines, and its second line
            // carries trailing spaces.
            m_dLabel.Add(eLanguageLabel.eCursorPE, "Pointeur souris " + System.Environment.NewLine + "en plein écran    ");
            m_dLabel.Add(eLanguageLabel.eCouleur, "Couleur de fond :");
            m_dLabel.Add(eLanguageLabel.eTrans, "Transparence");
            m_dLabel.Add(eLanguageLabel.eInfo, "info");
            m_dLabel.Add(eLanguageLabel.eIniFile, "info");
            m_dLabel.Add(eLanguageLabel.eOK, "OK");
            m_dLabel.Add(eLanguageLabel.eAnnuler, "Annuler");
            m_dLabel.Add(eLanguageLabel.eSave, "Sauver");
            m_dLabel.Add(eLanguageLabel.eSaveQuestion, "Les pages marquées ont changées, sauver ?");
            m_dLabel.Add(eLanguageLabel.eOuvrir, "Ouvrir...");
            m_dLabel.Add(eLanguageLabel.ePleinEcran, "Plein écran");
            m_dLabel.Add(eLanguageLabel.eOptions, "Préférences...");
            m_dLabel.Add(eLanguageLabel.eMarquerPage, "Marquer la page");
            m_dLabel.Add(eLanguageLabel.eReprise, "Reprise...");
            // Entries are added in a different order from the enum declaration; order has no
            // effect on dictionary lookups.
            m_dLabel.Add(eLanguageLabel.eGoto, "Aller à...");
            m_dLabel.Add(eLanguageLabel.eQuitter, "Quitter");
            m_dLabel.Add(eLanguageLabel.eCompatible, "Fichier compatible");
            m_dLabel.Add(eLanguageLabel.eImage, "Image");
            m_dLabel.Add(eLanguageLabel.eArchive, "Archive");
            m_dLabel.Add(eLanguageLabel.eTousLesFichiers, "Tous les fichiers");
            // This text and eRepriseAutoMissing end with a colon and a space, ready for text to be
            // appended after them.
            m_dLabel.Add(eLanguageLabel.ePBimage, "*** Problème de lecture de l'image : ");
            m_dLabel.Add(eLanguageLabel.eIndex, "Voir index");
            m_dLabel.Add(eLanguageLabel.eModeSimple, "Mode simple");
            m_dLabel.Add(eLanguageLabel.eRepriseAuto, "Reprise automatique");
            m_dLabel.Add(eLanguageLabel.eRepriseAutoMissing, "Fichier de reprise automatique manquant : ");
            m_dLabel.Add(eLanguageLabel.eAutocrop, "Découper les contours");
            m_dLabel.Add(eLanguageLabel.eTransitionImage, "Transition de l'image");
            m_dLabel.Add(eLanguageLabel.eCentreV, "Centrage vertical");
            m_dLabel.Add(eLanguageLabel.eInvCom, "Inverser les commandes");
            m_dLabel.Add(eLanguageLabel.eInvMol, "Inverser la molette");
            m_dLabel.Add(eLanguageLabel.eColorImg, "Couleur de l'image");
            m_dLabel.Add(eLanguageLabel.eTrans0, "vers le haut");
            m_dLabel.Add(eLanguageLabel.eTrans1, "vers le bas");
            m_dLabel.Add(eLanguageLabel.eTrans2, "vers la gauche");
            m_dLabel.Add(eLanguageLabel.eTrans3, "vers la droite");
            m_dLabel.Add(eLanguageLabel.eFade, "Fondu");
         }
         else
         {
            // English is used for every language code other than FR, and this branch adds the same
            // set of keys as the French one.
            m_dLabel.Add(eLanguageLabel.eDefilement, "Scrolling step:");
            m_dLabel.Add(eLanguageLabel.eDef0, "none");
            m_dLabel.Add(eLanguageLabel.eDef1, "fast");
            m_dLabel.Add(eLanguageLabel.eDef2, "slow");
            m_dLabel.Add(eLanguageLabel.eSautPage, "Page jump:");
            // Uses the same English text as eDefilement, while the French branch gives the two
            // keys different texts.
            m_dLabel.Add(eLanguageLabel.ePas, "Scrolling step:");
            m_dLabel.Add(eLanguageLabel.ePas0, "small");
            m_dLabel.Add(eLanguageLabel.ePas1, "medium");
            m_dLabel.Add(eLanguageLabel.ePas2, "big");
            m_dLabel.Add(eLanguageLabel.eAlignement, "Alignment:");
            m_dLabel.Add(eLanguageLabel.eAlig0, "left");
            m_dLabel.Add(eLanguageLabel.eAlig1, "center");
            m_dLabel.Add(eLanguageLabel.eAlig2, "right");
            m_dLabel.Add(eLanguageLabel.eBoutonMilieu, "Middle button:");
            m_dLabel.Add(eLanguageLabel.eBoutonMilieu0, "open file");
            m_dLabel.Add(eLanguageLabel.eBoutonMilieu1, "full screen");
            m_dLabel.Add(eLanguageLabel.eBoutonMilieu2, "show options");
            m_dLabel.Add(eLanguageLabel.eZoom, "Zoom :");
            m_dLabel.Add(eLanguageLabel.eCursorPE, "Mouse cursor " + System.Environment.NewLine + "in full screen");
            m_dLabel.Add(eLanguageLabel.eCouleur, "Background color:");
            m_dLabel.Add(eLanguageLabel.eTrans, "Transparency");
            m_dLabel.Add(eLanguageLabel.eInfo, "info");
            m_dLabel.Add(eLanguageLabel.eIniFile, "info");
            m_dLabel.Add(eLanguageLabel.eOK, "OK");
            m_dLabel.Add(eLanguageLabel.eAnnuler, "Cancel");
            m_dLabel.Add(eLanguageLabel.eSave, "Save");
            m_dLabel.Add(eLanguageLabel.eSaveQuestion, "Bookmark changed, save ?");
            m_dLabel.Add(eLanguageLabel.eOuvrir, "Open...");
            m_dLabel.Add(eLanguageLabel.ePleinEcran, "Full screen");
            m_dLabel.Add(eLanguageLabel.eOptions, "Options...");
            m_dLabel.Add(eLanguageLabel.eMarquerPage, "Add to bookmark");
            m_dLabel.Add(eLanguageLabel.eReprise, "Bookmark...");
            m_dLabel.Add(eLanguageLabel.eGoto, "Go to...");
            m_dLabel.Add(eLanguageLabel.eQuitter, "Exit");
            m_dLabel.Add(eLanguageLabel.eCompatible, "Compatible file");
            m_dLabel.Add(eLanguageLabel.eImage, "Image");
            m_dLabel.Add(eLanguageLabel.eArchive, "Archive");
            m_dLabel.Add(eLanguageLabel.eTousLesFichiers, "All files");
            m_dLabel.Add(eLanguageLabel.ePBimage, "*** Error reading image: ");
            m_dLabel.Add(eLanguageLabel.eIndex, "See index");
            m_dLabel.Add(eLanguageLabel.eModeSimple, "Simple mode");
            m_dLabel.Add(eLanguageLabel.eRepriseAuto, "Automatic recovery");
            m_dLabel.Add(eLanguageLabel.eRepriseAutoMissing, "File for automatic recovery missing: ");
            m_dLabel.Add(eLanguageLabel.eAutocrop, "Crop borders");
            m_dLabel.Add(eLanguageLabel.eTransitionImage, "Image transition");
            m_dLabel.Add(eLanguageLabel.eCentreV, "Vertical center");
            m_dLabel.Add(eLanguageLabel.eInvCom, "Reverse control");
            m_dLabel.Add(eLanguageLabel.eInvMol, "Reverse wheel");
            m_dLabel.Add(eLanguageLabel.eColorImg, "Color of image");
            m_dLabel.Add(eLanguageLabel.eTrans0, "up");
            m_dLabel.Add(eLanguageLabel.eTrans1, "down");
            m_dLabel.Add(eLanguageLabel.eTrans2, "left");
            m_dLabel.Add(eLanguageLabel.eTrans3, "right");
            m_dLabel.Add(eLanguageLabel.eFade, "Fade");
         }

      }

      //---------------------------------------------------------------------------------------------------------------
      internal static string GetLabel(eLanguageLabel pLabel_I)
      {
         // A zero count stands for not yet initialised. Both branches of CLanguageInit add
         // entries, so after the first call this test stays false for the rest of the process.
         if (m_dLabel.Count == 0)
            CLanguageInit();

         string sText;
         // TryGetValue leaves sText null when the key is missing, which triggers the fallback
         // below. Example: a key with no entry returns its enum name, so eFade would come back as
         // the string eFade.
         m_dLabel.TryGetValue(pLabel_I, out sText);
         if (sText == null)
            sText = pLabel_I.ToString();
         return sText;
      }

   }
}
