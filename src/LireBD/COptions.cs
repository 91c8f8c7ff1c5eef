/*
 * Holds the reader's user settings, loads them once from an .ini file beside the executable and
 * writes them back through the kernel32 profile wrappers in CUtil. The constructor first picks up
 * a resume list from a file in TEMP, then overrides it and every other field with the .ini values.
 * Field initializers have already supplied the defaults used when a key is absent. Save writes
 * everything and then calls SaveReprise and SaveRecentListe, which write only to an .ini that
 * already exists. Multi-line and list values are flattened with "|" as separator on write and
 * split back on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

namespace LireBD
{
    class COptions
    {
        /// <summary>
        /// Path of the executable with ".exe" replaced by ".ini", so C:\Apps\LireBD.exe becomes
        /// C:\Apps\LireBD.ini. String.Replace substitutes every occurrence, including one inside a
        /// folder name.
        /// </summary>
        public static string m_sIniFile = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace(".exe", ".ini");

        internal bool m_bPleinEcran;
        internal bool m_bCurseurPE;
        internal bool m_bTransparence;
        internal bool m_bLastImage;
        internal bool m_bModeSimple;
        internal bool m_bAutocrop;
        internal int m_iTransitionImage;
        internal bool m_bColorImg;
        internal bool m_bFreeImage;
        internal bool m_bDpiPlus;
        internal bool m_bFade;
        /// <summary>
        /// Becomes true once settings have been read from either file or written by SaveReprise;
        /// stays false on a run where neither file is present.
        /// </summary>
        internal bool m_bSave = false;
        /// <summary>
        /// Display text for the zoom mode, taken from CUtil's table by the enum's integer value. A
        /// ZoomType read from the .ini outside 0–4 makes this getter throw when it is read.
        /// </summary>
        internal string m_sZoom {get{return CUtil.Zoom_txt(m_eZoomType);}}

        /// <summary>
        /// File in the TEMP folder whose contents, when present and non-empty, seed m_sReprise;
        /// this class only reads it.
        /// </summary>
        private string m_sIniFileOld = Environment.GetEnvironmentVariable("TEMP") + "\\LireBD.ini";

        // *****************************************************************************
        // Défaut
        // *****************************************************************************
        // Constructeur
        internal COptions()
        {
            // A parse failure, such as "abc" for an int key, stops the rest of the loading with no
            // error reported. Fields already assigned keep their .ini values and the remaining
            // ones keep their defaults.
            try
            {
                if (File.Exists(m_sIniFileOld))         // Récupérer les reprise (si et a eu bug)
                {
                    using (StreamReader sr = new StreamReader(m_sIniFileOld))
                    { m_sReprise = sr.ReadToEnd(); }
                    // An empty file does not count as saved state.
                    if (m_sReprise.Length > 0)
                        m_bSave = true;
                }
                if (File.Exists(m_sIniFile))       // Remplacer si fichier .ini existe
                {
                    // Each read passes the field's current value as text for the default, so a
                    // missing or empty key leaves the field unchanged. Field initializers run
                    // before this body even though they are declared further down.
                    m_iPasDef = int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "PasDef", m_iPasDef.ToString()));
                    m_iVitesseDef = int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "VitesseDef", m_iVitesseDef.ToString()));
                    m_iCentrage = int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "Centrage", m_iCentrage.ToString()));
                    m_iSautImages = int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "SautImages", m_iSautImages.ToString()));
                    // Enums are stored as their integer value and cast back with no range check.
                    m_eBoutonMilieu = (CUtil.teActionBouton)int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "BoutonMilieu", ((int)m_eBoutonMilieu).ToString()));
                    m_bZoomActif = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "ZoomActif", m_bZoomActif.ToString()));
                    m_bPleinEcran = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "PleinEcran", m_bPleinEcran.ToString()));
                    m_bCurseurPE = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "CurseurPE", m_bCurseurPE.ToString()));
                    m_eZoomType = (CUtil.teZoom)int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "ZoomType", ((int)m_eZoomType).ToString()));
                    m_iZoomFacteur = int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "ZoomFacteur", m_iZoomFacteur.ToString()));
                    m_bVolumeSuivant = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "VolumeSuivant", m_bVolumeSuivant.ToString()));
                    m_bTransparence = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "Transparence", m_bTransparence.ToString()));
                    // Colors round-trip as a signed ARGB integer; Color.Black, for example, is
                    // stored as -16777216.
                    m_oColor = Color.FromArgb(int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "Couleur", m_oColor.ToArgb().ToString())));
                    m_bVoirIndex = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "VoirIndex", m_bVoirIndex.ToString()));
                    m_bModeSimple = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "ModeSimple", m_bModeSimple.ToString()));
                    m_bAutocrop = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "Autocrop", m_bAutocrop.ToString()));
                    m_iAutocrop = int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "AutocropVal", m_iAutocrop.ToString()));
                    // Only the upper bound is clamped, to the size reported by CAutoCrop; a
                    // negative value passes through.
                    if (m_iAutocrop > CAutoCrop.Size())
                        m_iAutocrop = CAutoCrop.Size();
                    m_iTransitionImage = int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "TransitionImage", m_iTransitionImage.ToString()));
                    m_bCentreV = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "CentreV", m_bCentreV.ToString()));
                    m_bInverserDefil = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "InverserDefil", m_bInverserDefil.ToString()));
                    m_bColorImg = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "ColorImg", m_bColorImg.ToString()));
                    m_bDpiPlus = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "DpiPlus", m_bDpiPlus.ToString()));
                    m_bFade = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "Fondu", m_bFade.ToString()));
                    m_oFadeColor = Color.FromArgb(int.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "CouleurFondu", m_oFadeColor.ToArgb().ToString())));
                    m_bLastImage = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "RepriseAuto", m_bLastImage.ToString()));
                    m_sLastImage = CUtil.IniReadValue(m_sIniFile, "Options", "RepriseAutoImage", m_sLastImage);
                    // Reads with an empty default, so when the .ini exists this replaces any text
                    // loaded from the TEMP file, with an empty string if the key is absent. The
                    // "|" separators become line breaks again.
                    m_sReprise = CUtil.IniReadValue(m_sIniFile, "Options", "RepriseListe", "").Replace("|", Environment.NewLine);
                    // Appends to the list and drops empty entries, such as the one a trailing "|"
                    // would produce.
                    m_sRecent.AddRange((CUtil.IniReadValue(m_sIniFile, "Options", "RecentListe", "").Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries)));
                    m_bFreeImage = bool.Parse(CUtil.IniReadValue(m_sIniFile, "Options", "Freeimage", m_bFreeImage.ToString()));
                    m_bSave = true;
                }
            }
            catch (Exception)
            { }
        }

        // *****************************************************************************
        // Ecriture Ini
        // *****************************************************************************
        internal void Save()
        {
            // Each write creates the file and section when needed, so after these calls the .ini
            // exists and the File.Exists checks in SaveReprise and SaveRecentListe pass even on a
            // first save.
            CUtil.IniWriteValue(m_sIniFile, "Options", "PasDef", m_iPasDef.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "VitesseDef", m_iVitesseDef.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "Centrage", m_iCentrage.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "SautImages", m_iSautImages.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "BoutonMilieu", ((int)m_eBoutonMilieu).ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "ZoomActif", m_bZoomActif.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "PleinEcran", m_bPleinEcran.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "CurseurPE", m_bCurseurPE.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "ZoomType", ((int)m_eZoomType).ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "ZoomFacteur", m_iZoomFacteur.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "VolumeSuivant", m_bVolumeSuivant.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "Transparence", m_bTransparence.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "Couleur", m_oColor.ToArgb().ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "VoirIndex", m_bVoirIndex.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "ModeSimple", m_bModeSimple.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "Autocrop", m_bAutocrop.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "AutocropVal", m_iAutocrop.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "TransitionImage", m_iTransitionImage.ToString()); 
            CUtil.IniWriteValue(m_sIniFile, "Options", "CentreV", m_bCentreV.ToString()); 
            CUtil.IniWriteValue(m_sIniFile, "Options", "InverserDefil", m_bInverserDefil.ToString()); 
            CUtil.IniWriteValue(m_sIniFile, "Options", "ColorImg", m_bColorImg.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "DpiPlus", m_bDpiPlus.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "Fondu", m_bFade.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "CouleurFondu", m_oFadeColor.ToArgb().ToString());
            // These three keys are written again by SaveReprise just below, with the same values.
            CUtil.IniWriteValue(m_sIniFile, "Options", "RepriseAuto", m_bLastImage.ToString());
            CUtil.IniWriteValue(m_sIniFile, "Options", "RepriseAutoImage", m_sLastImage);
            CUtil.IniWriteValue(m_sIniFile, "Options", "RepriseListe", m_sReprise.Replace(Environment.NewLine, "|"));
            CUtil.IniWriteValue(m_sIniFile, "Options", "Freeimage", m_bFreeImage.ToString());
            SaveReprise();
            SaveRecentListe();
        }

        /// <summary>
        /// Persists only the resume state, and only into an existing .ini. When no .ini exists
        /// nothing is written and m_bSave stays as it was.
        /// </summary>
        internal void SaveReprise()
        {
            if (File.Exists(m_sIniFile))
            {
                m_bSave = true;
                CUtil.IniWriteValue(m_sIniFile, "Options", "RepriseAuto", m_bLastImage.ToString());
                CUtil.IniWriteValue(m_sIniFile, "Options", "RepriseAutoImage", m_sLastImage);
                CUtil.IniWriteValue(m_sIniFile, "Options", "RepriseListe", m_sReprise.Replace (Environment.NewLine, "|"));
            }
        }

        /// <summary>
        /// Writes only the resume list, leaving m_bSave and the auto-resume keys untouched.
        /// </summary>
        internal void SaveRepriseListe()
        {
            if (File.Exists(m_sIniFile))
            {
                CUtil.IniWriteValue(m_sIniFile, "Options", "RepriseListe", m_sReprise.Replace(Environment.NewLine, "|"));
            }
        }
        
        internal void SaveRecentListe()
        {
            if (File.Exists(m_sIniFile))
            {
                // Only the first 15 entries are stored, so a list of 20 saves entries 0 to 14
                // while memory keeps all 20. An empty list writes nothing and leaves the
                // previously stored value in place.
                if (m_sRecent.Count > 15) 
                    CUtil.IniWriteValue(m_sIniFile, "Options", "RecentListe", string.Join("|", m_sRecent.GetRange(0, 15).ToArray()));
                else
                    if (m_sRecent.Count > 0)
                        CUtil.IniWriteValue(m_sIniFile, "Options", "RecentListe", string.Join("|", m_sRecent.ToArray()));
            }
        }

        /// <summary>
        /// Maps the stored step choice to a value: 0 gives 50, 1 gives 70, 2 gives 90, and anything
        /// else falls back to 70, the same as the default choice 1.
        /// </summary>
        internal int PasVal
        { 
            get
            {
                switch (m_iPasDef)
                {
                    case 0:
                        return 50;
                    case 1:
                        return 70;
                    case 2:
                        return 90;
                }
                return 70;
            }
        }

        /// <summary>
        /// Maps the stored speed choice: 0 gives -1, 1 gives 25, 2 gives 50, and any other value
        /// also gives -1.
        /// </summary>
        internal int VitesseVal
        {
            get
            {
                switch (m_iVitesseDef)
                {
                    case 0:
                        return -1;          // Image fixe
                    case 1:
                        return 25;
                    case 2:
                        return 50;
                }
                return -1;
            }
        }

        internal int m_iPasDef = 1;
        internal int m_iVitesseDef = 1;

        // *****************************************************************************

        internal int m_iCentrage = 1;
        /// <summary>
        /// Exposes m_iCentrage as the alignment enum; the default 1 is eCENTRE. Both directions are
        /// plain casts, so an out-of-range stored integer passes through unchanged.
        /// </summary>
        internal CUtil.teCentrage AlignementVal
        {
            get
            {
                return (CUtil.teCentrage)m_iCentrage;
            }
            set
            {
                m_iCentrage = (int)value;
            }
        }

        internal int m_iSautImages = 10;
        internal CUtil.teActionBouton m_eBoutonMilieu = CUtil.teActionBouton.ePLEINECRAN;
        internal bool m_bZoomActif = true;
        internal CUtil.teZoom m_eZoomType = CUtil.teZoom.eZAUTO;
        internal int m_iZoomFacteur = 100;
        internal bool m_bVolumeSuivant = true;

        internal bool m_bVoirIndex = true;
        internal Color m_oColor = Color.Black;
        internal string m_sLastImage = "";
        internal int m_iAutocrop = 2;     // Autocrop facteur
        internal bool m_bCentreV = true;       // Défilement vertical centré
        internal bool m_bInverserDefil = true;       // Défilement vertical inversé
        internal Color m_oFadeColor = Color.White;

        internal string m_sReprise = "";        // Liste images à reprendre
        /// <summary>
        /// Filled by the constructor from "RecentListe". It may hold more than 15 entries in
        /// memory, but only the first 15 are persisted.
        /// </summary>
        internal List<string> m_sRecent = new List<string>();    // Liste images récentes
    }
}
