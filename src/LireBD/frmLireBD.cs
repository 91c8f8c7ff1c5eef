/*
 * Shows the pages of a single image, a folder, an archive or a PDF one at a time in ImageBD, which
 * sits inside pnlImage. chargerFichier builds the page list m_oListImage and calls afficherImage,
 * which sizes the picture with TailleImage and refreshes the title and labels through
 * afficherInfos. Keyboard, mouse, wheel, drag-drop and context-menu handlers then scroll within a
 * page (afficherPasSuivant, afficherPasPrecedent) or change page (afficherImageSuivante,
 * afficherImagePrecedente), with slide or fade animations. The settings object m_oOptions is read
 * by many steps and edited through the options dialog. Input is gated by bDisableInput: InputOff
 * sets it and stops timer1, InputOn starts timer1, and the next tick clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Threading;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Timers;
using ImageProcessorLib;
using ArchiveImageLib;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace LireBD
{
    /// <summary>
    ///     Class for the LireBD Main Form
    /// </summary>
    internal partial class frmLireBD : Form
    {
        /// <summary>
        /// Directory part of the last path handled by OuvrirFichier or chargerFichier, meaning
        /// everything before the last directory separator; OuvrirFichier loads the chosen file only
        /// when this part is non-empty.
        /// </summary>
        private string  m_sRepertoire = "";

        /// <summary>
        /// The page source currently shown, or null before any load. chargerFichier closes it and
        /// replaces it, and most handlers check it for null before they navigate.
        /// </summary>
        private CListFile   m_oListImage     = null;
        /// <summary>
        /// Settings shared by the whole form; AfficherOptions may replace this object through
        /// GetOptions by ref, so other code must not keep its own copy of the reference.
        /// </summary>
        private COptions    m_oOptions       = new COptions();
        /// <summary>
        /// Set by the drag handlers so that OnMouseUp does not treat the end of a drag as a click;
        /// OnMouseDown and every OnMouseUp reset it.
        /// </summary>
        private bool        m_bMouseMoved    = false;
        /// <summary>
        /// Press point of the left button, in the coordinates of the control that raised MouseDown;
        /// OnMouseMove measures the drag distance from it.
        /// </summary>
        private int         m_iMouseY        = 0;
        private int         m_iMouseX        = 0;
        /// <summary>
        /// Fullscreen flag; only ModePleinEcran(bool) changes it, and every cursor Show/Hide pair
        /// around the dialogs checks it.
        /// </summary>
        private bool        m_bPleinEcran    = false;
        /// <summary>
        /// Window location at the start of a window drag, paired with the screen mouse position
        /// saved in ptMousePosition.
        /// </summary>
        private Point       ptLocation;
        private Point       ptMousePosition;
        /// <summary>
        /// True while a window drag is in progress; it is cleared by the first move event that
        /// arrives without the left button held.
        /// </summary>
        private bool        bMouseDown;
        /// <summary>
        /// Input lock. Key, wheel, click, resize and scroll handlers return early while it is true;
        /// InputOff, DefilerImageH and OnResize set it, and timer1_Tick, DefilerImageH and OnResize
        /// clear it.
        /// </summary>
        private bool        bDisableInput;
        /// <summary>
        /// Go-to dialogs are built on first use and then reused; chargerFichier discards both
        /// because each one is built for a single page list.
        /// </summary>
        private frmGoTo2    m_oGotoForm2;
        private frmGoTo     m_oGotoForm;

        /// <summary>
        /// Blend weight used by DisplayFrame(Image, Image): each call moves it by m_DAlpha, and it
        /// bounces between 0 and 1.
        /// </summary>
        private float   m_Alpha  = 0f;
        private float   m_DAlpha = 0.05f;

        /// <summary>
        /// Construction order matters: InitializeComponent must run first because initForm and the
        /// label setup below touch the designer controls, and the language tables are initialised
        /// before any label is read.
        /// </summary>
        internal frmLireBD(string[] args)
        {
            InitializeComponent();
            // Version & assembly resolve
            Text = Application.ProductName + " - " + Application.ProductVersion;

            // Removing the handler before adding it keeps exactly one subscription of
            // CurrentDomain_AssemblyResolve; the second handler is added after it, so it is
            // registered later in the event's list.
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            AppDomain.CurrentDomain.AssemblyResolve +=CurrentDomainOnAssemblyResolve;

            // Sizes the window from the screen and colours the background; MajCouleurDeFond reads
            // ImageBD.Image, which at this point is the designer's default picture.
            initForm();

            // Languages
            CLanguage.CLanguageInit();

            // Menu and dialog captions come from CLanguage and replace the designer texts;
            // RecentStripMenuItem keeps its designer text.
            dlgOpen.Title = CLanguage.GetLabel(CLanguage.eLanguageLabel.eOuvrir);
            ouvrirToolStripMenuItem.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eOuvrir);
            PleinEcranToolStripMenuItem.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.ePleinEcran);
            optionsToolStripMenuItem.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eOptions);
            MarquerStripMenuItem.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eMarquerPage);
            repriseToolStripMenuItem.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eReprise);
            gotoToolStripMenuItem.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eGoto);
            quitterToolStripMenuItem.Text = CLanguage.GetLabel(CLanguage.eLanguageLabel.eQuitter);

            // Arguments
            if (args.Length > 0)
            {
                // Defaults for the resume point: no file and index -1, which chargerFichier treats
                // as keeping the list's own starting page.
                string  lFile   = "";
                int     lIndex  = -1;

                // Mem for skip
                if (m_oOptions.m_bLastImage && (m_oOptions.m_sLastImage != ""))
                {
                    // The stored last page has the form "path#index" for archives, as written by
                    // frmLireBD_FormClosing, or just "path" otherwise; for example
                    // "D:\BD\t1.cbz#12" splits into the file "D:\BD\t1.cbz" and the index 12.
                    if (m_oOptions.m_sLastImage.Contains('#'))
                    {
                        lFile = m_oOptions.m_sLastImage.Split('#')[0];
                        lIndex = int.Parse(m_oOptions.m_sLastImage.Split('#')[1]);
                    }
                    else
                    {
                        lFile = m_oOptions.m_sLastImage;
                        lIndex = -1;
                    }

                    // When a file is given on the command line, the previous resume point is not
                    // opened; it is appended to the bookmark text instead so it stays reachable
                    // from the Reprise dialog. MarquerImage does not save, so it stays in memory
                    // until a later SaveReprise.
                    MarquerImage(lFile, lIndex);
                }

                // file
                chargerFichier(Path.GetFullPath(args[0]), -1, true);
            }
            else if (m_oOptions.m_bLastImage && (m_oOptions.m_sLastImage != ""))
            {
                // Without arguments, the last page is reopened only if the file part before '#'
                // still exists on disk.
                if (File.Exists(m_oOptions.m_sLastImage.Split('#')[0]))
                {
                    string  lFile   = "";
                    int     lIndex  = -1;
                    if (m_oOptions.m_sLastImage.Contains('#'))
                    {
                        lFile = m_oOptions.m_sLastImage.Split('#')[0];
                        lIndex = int.Parse(m_oOptions.m_sLastImage.Split('#')[1]);
                    }
                    else
                    {
                        lFile = m_oOptions.m_sLastImage;
                        lIndex = -1;
                    }
                    // The index parsed above, or -1 for a plain path, selects the page. Passing
                    // true also moves the file to the front of the recent list.
                    chargerFichier(lFile, lIndex, true);
                }
                else
                {
                    // If the stored file is gone, the user is told which path is missing and the
                    // resume point is cleared in memory; nothing is saved at this point.
                    MessageBox.Show(CLanguage.GetLabel(CLanguage.eLanguageLabel.eRepriseAutoMissing) + m_oOptions.m_sLastImage.Split('#')[0],
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    m_oOptions.m_sLastImage = "";
                }
            }

            // The recent submenu is filled only with paths that still exist, and each entry's text
            // is the path that ToolStripMenuItem_Click loads. The submenu is shown whenever the
            // stored list is non-empty, even if none of its paths survives the check.
            if (m_oOptions.m_sRecent.Count > 0)
            {
                foreach (string lString in m_oOptions.m_sRecent)
                {
                    if (File.Exists(lString))
                    {
                        RecentStripMenuItem.DropDownItems.Add(lString, null, ToolStripMenuItem_Click);
                    }
                }
                RecentStripMenuItem.Visible = true;
            }
            else
            {
                RecentStripMenuItem.Visible = false;
            }

            // Wheel events are wired on the picture, the panel and the form so that one handler
            // receives a wheel event from whichever of them raises it.
            ImageBD.MouseWheel += OnMouseWheel;
            pnlImage.MouseWheel += OnMouseWheel;
            this.MouseWheel += OnMouseWheel;
        }

        // Load DLL's
        private static Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Fallback resolver: it returns an assembly that is already loaded in the domain and
            // whose full name matches exactly. Otherwise it returns null and leaves resolution to
            // the runtime.
            foreach (Assembly lAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (lAssembly.GetName().FullName == args.Name)
                {
                    return lAssembly;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolver that loads a referenced assembly from a byte-array entry in this project's
        /// resources.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Only the simple name is kept; version, culture and key token in args.Name are
            // ignored.
            string resourceName = new AssemblyName(args.Name).Name;

            // Resource keys use underscores where assembly names have dots, so a request for "A.B"
            // looks up the key "A_B".
            resourceName = resourceName.Replace(".", "_");
            // Names ending in "_resources", meaning satellite requests such as "X.resources", are
            // declined at once, so the ResourceManager below is never asked to find them.
            if (resourceName.EndsWith("_resources")) return null;
            ResourceManager rm = new ResourceManager(typeof(frmLireBD).Namespace + ".Properties.Resources", Assembly.GetExecutingAssembly());

            // GetObject yields null when no entry has that key, and the method then returns null
            // so resolution carries on elsewhere.
            byte[] bytes = ((byte[])rm.GetObject(resourceName));
            if (bytes == null) return null;

            // The assembly is loaded from the raw bytes held in memory rather than from a file
            // path.
            return Assembly.Load(bytes);
        }

        /// <summary>
        /// Sizes the window to a fraction of the primary screen's working area. On a landscape area
        /// of 1920x1040 the height becomes 1020 and the width (1020+1920)/2.5 = 1176; on a portrait
        /// area of 1080x1880 the width becomes 1060 and the height (1060+1880)/2.5 = 1176. Ctrl+0
        /// calls it again.
        /// </summary>
        private void initForm()
        {
            if (Screen.PrimaryScreen.WorkingArea.Width > Screen.PrimaryScreen.WorkingArea.Height)
            {
                Height = Screen.PrimaryScreen.WorkingArea.Height - 20;
                Width = (int)((Height + Screen.PrimaryScreen.WorkingArea.Width)/2.5);
            }
            else
            {
                Width = Screen.PrimaryScreen.WorkingArea.Width - 20;
                Height = (int)((Width + Screen.PrimaryScreen.WorkingArea.Height) / 2.5);
            }

            // Background colours follow the options as soon as the window exists, before any page
            // is loaded.
            MajCouleurDeFond();
        }

        /// <summary>
        ///     Display the infos of the current image & file
        /// </summary>
        private void afficherInfos()
        {
            // Does nothing when no list is loaded. The title combines the volume name, the page
            // name after its last '/', the pixel size and the displayed scale: an 800-pixel-wide
            // control showing a 1600-pixel image gives "(50%)".
            try
            {
                if (m_oListImage != null)
                {
                    Text = m_oListImage.VolumeName + "  :  " + m_oListImage.Name.Substring(m_oListImage.Name.LastIndexOf("/") + 1)
                        + " - " + ImageBD.Image.Width.ToString() + "x" + ImageBD.Image.Height.ToString()
                        + " (" + Math.Round((double)ImageBD.Width / (double)ImageBD.Image.Width * 100, 0) + "%)";

                    // Page numbers are shown from 1: Index 0 of a 24-page list gives "1/24".
                    lblIndex.Text = (m_oListImage.Index + 1).ToString() + "/" + m_oListImage.Count.ToString();
                    // The number appears at the top-left only while the page is at its top, and
                    // lblSuite only when the bottom is reached; both need m_bVoirIndex.
                    lblIndex.Visible = DebutDePage() && m_oOptions.m_bVoirIndex;
                    lblSuite.Text = lblIndex.Text + " ";
                    lblSuite.Visible = FinDePage() && m_oOptions.m_bVoirIndex;

                    // At the bottom of the last page, the lblBottom strip and a marker on lblSuite
                    // show what follows: " >< " with a 30-pixel strip when there is no next
                    // volume, " >> " with 10 pixels when the next volume's directory is contained
                    // in the current one's, and " >| " with 20 pixels otherwise.
                    // afficherVolumeSuivant reads the ">|" marker back.
                    if (lblSuite.Visible && m_oListImage.IsLastImage)
                    {
                        lblBottom.BackColor = lblSuite.BackColor;
                        // An empty string from VolumeSuivant means there is no next volume.
                        if (m_oListImage.VolumeSuivant().Length == 0)
                        {
                            lblSuite.Text += " >< ";
                            lblBottom.Height = 30;
                        }
                        else if (Path.GetDirectoryName(m_oListImage.FullName).Contains(Path.GetDirectoryName(m_oListImage.VolumeSuivant())))
                        {
                            lblSuite.Text += " >> ";
                            lblBottom.Height = 10;
                        }
                        else
                        {
                            lblSuite.Text += " >| ";
                            lblBottom.Height = 20;
                        }
                        lblBottom.Visible = true;
                    }
                    else
                    {
                        lblBottom.Visible = false;
                    } // last image

                    // Right-aligns lblSuite inside its parent and places it 2 pixels past the
                    // right edge.
                    lblSuite.Left = lblSuite.Parent.Width - lblSuite.Width + 2;

                    // Makes the picture visible again after afficherInfosNull may have hidden it.
                    ImageBD.Visible = true;
                } // Image loaded
            }
            catch (Exception ex)
            {
                // Any failure here, such as ImageBD.Image being disposed, is only reported and
                // leaves the labels as they were.
                MessageBox.Show("Problème d'affichage des informations de l'image courante." + Environment.NewLine
                              + "[" + ex.Message + "]"
                              , "Exception - afficherInfos"
                              , MessageBoxButtons.OK
                              , MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///     Display then infos of the current image & file - Set to NULL
        ///     ( in case of an unreadable / not existing image )
        /// </summary>
        private void afficherInfosNull()
        {
            // Fallback display for a page that could not be shown: the title keeps the page name,
            // the index label always appears with the problem text and the page's name, and the
            // picture is hidden.
            try
            {
                if (m_oListImage != null)
                {
                    Text = m_oListImage.VolumeName + "  :  " + m_oListImage.Name.Substring(m_oListImage.Name.LastIndexOf("/") + 1);

                    // ePBimage is placed between the "n/total" count and the full page name.
                    lblIndex.Text = (m_oListImage.Index + 1).ToString() + "/" + m_oListImage.Count.ToString()
                                  + CLanguage.GetLabel(CLanguage.eLanguageLabel.ePBimage) + m_oListImage.Name;
                    lblIndex.Visible = true;
                    lblSuite.Text = lblIndex.Text;
                    lblSuite.Visible = false;

                    // Hiding the control and disposing its image leaves ImageBD.Image pointing at
                    // a disposed bitmap; the next afficherImage disposes and replaces it.
                    ImageBD.Top = 0;
                    ImageBD.Visible = false;
                    ImageBD.Image.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problème d'affichage des informations de l'image courante." + Environment.NewLine
                            + "[" + ex.Message + "]"
                            , "Exception - afficherInfosNull"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///     Set bookmark
        /// </summary>
        private void MarquerImageCourante()
        {
            // Adds the current position as a new line of the bookmark text and saves it at once.
            // Archives are stored as "path#index", as in "D:\BD\t1.cbz#5"; other sources are
            // stored as FullName alone, with no index.
            if (m_oListImage != null)
            {
                if (ArchiveImageLib.CUtil.FileIsArchive(m_oListImage.FullName))
                {
                    m_oOptions.m_sReprise += Environment.NewLine + m_oListImage.FullName + "#" + m_oListImage.Index;
                }
                else
                {
                    m_oOptions.m_sReprise += Environment.NewLine + m_oListImage.FullName;
                }

                m_oOptions.SaveReprise();
            }
        }

        /// <summary>
        /// Same line format as MarquerImageCourante but for an explicit path and index, and without
        /// saving, so the line is kept only in memory until some SaveReprise call.
        /// </summary>
        private void MarquerImage(string pFileName_I, int pIndex_I)
        {
            if (ArchiveImageLib.CUtil.FileIsArchive(pFileName_I))
            {
                m_oOptions.m_sReprise += Environment.NewLine + pFileName_I + "#" + pIndex_I;
            }
            else
            {
                m_oOptions.m_sReprise += Environment.NewLine + pFileName_I;
            }
        }

        /// <summary>
        ///     Tooggle Fullscreen mode
        /// </summary>
        private void ModePleinEcran()
        {
            // Toggles the mode by passing the opposite of the current flag.
            ModePleinEcran(!m_bPleinEcran);
        }

        /// <summary>
        ///     Change fullscreen mode
        /// </summary>
        /// <param name="pNewMode_I">Fullscreen Mode (True / False)</param>
        private void ModePleinEcran(bool pNewMode_I)
        {
            // The picture is hidden while the border, window state and transparency change, and it
            // is shown again at the end even when an exception was caught.
            ImageBD.Visible = false;
            try
            {
                ImageBD.Top = 0;
                if (pNewMode_I)
                {
                    // Fullscreen means no border, topmost and maximised; Top was reset above so
                    // the page starts from its top.
                    FormBorderStyle = FormBorderStyle.None;
                    TopMost = true;
                    WindowState = FormWindowState.Maximized;
                    m_bPleinEcran = true;
                    PleinEcranToolStripMenuItem.Checked = true;
                    // With m_bCurseurPE false the cursor is hidden in fullscreen. Cursor.Hide and
                    // Cursor.Show adjust a display counter, so each dialog opened in fullscreen
                    // shows the cursor before and hides it after, keeping the pairs balanced.
                    if (!m_oOptions.m_bCurseurPE)
                    {
                        Cursor.Hide();
                    }

                    // With transparency enabled, pixels of the background colour m_oColor become
                    // see-through in fullscreen; otherwise any transparency key is removed.
                    if (m_oOptions.m_bTransparence)
                    {
                        TransparencyKey = m_oOptions.m_oColor;
                    }
                    else
                    {
                        TransparencyKey = Color.Empty;
                    }
                }
                else
                {
                    // Leaving fullscreen restores either the borderless simple mode or a sizable
                    // frame, according to the options.
                    if (m_oOptions.m_bModeSimple)
                    {
                        FormBorderStyle = FormBorderStyle.None;
                    }
                    else
                    {
                        FormBorderStyle = FormBorderStyle.Sizable;
                    }
                    TopMost = false;
                    ImageBD.Top = 0;
                    WindowState = FormWindowState.Normal;
                    m_bPleinEcran = false;
                    PleinEcranToolStripMenuItem.Checked = false;

                    // Matches the Hide done on entering fullscreen, under the same condition.
                    if (!m_oOptions.m_bCurseurPE)
                    {
                        Cursor.Show();
                    }

                    // Transparency is used only in fullscreen, so it is always removed when
                    // leaving.
                    TransparencyKey = Color.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problème d'affichage en mode plein écran." + Environment.NewLine
                              + "[" + ex.Message + "]"
                              , "Exception - ModePleinEcran"
                              , MessageBoxButtons.OK
                              , MessageBoxIcon.Error);
            }
            ImageBD.Visible = true;
        }

        /// <summary>
        ///     Exit Application
        /// </summary>
        private void SaveAndExit()
        {
            // The recent list is written before exit. Application.Exit then raises FormClosing,
            // where the last page is saved.
            m_oOptions.SaveRecentListe();
            Application.Exit();
        }

        /// <summary>
        ///     Display Preferences Form
        /// </summary>
        private void AfficherOptions()
        {
            // Navigation is locked for the whole time the modal options dialog is open; InputOn at
            // the end releases it on the next timer tick.
            InputOff();
            try
            {
                // The dialog gets the current settings object; in fullscreen it is made topmost so
                // it is not hidden behind the topmost main window.
                frmOptions lOptionsForm = new frmOptions(m_oOptions);
                if (m_bPleinEcran)
                {
                    lOptionsForm.TopMost = true;
                }
                if (m_bPleinEcran && !m_oOptions.m_bCurseurPE)
                {
                    Cursor.Show();
                }

                // Changes are applied only on OK; GetOptions writes the edited values back through
                // the ref parameter.
                if (lOptionsForm.ShowDialog() == DialogResult.OK)
                {
                    lOptionsForm.GetOptions(ref m_oOptions);

                    // Settings are persisted only when the dialog's save option is checked;
                    // otherwise they last for this session only.
                    if (m_oOptions.m_bSave)
                    {
                        m_oOptions.Save();
                    }

                    // Colours are recomputed first because the label visibility and the sizing
                    // below depend on the new options.
                    MajCouleurDeFond();
                    if (m_bPleinEcran)
                    {
                        // Simple mode cannot stay in fullscreen, so fullscreen is left; otherwise
                        // the transparency key is updated to the possibly new colour.
                        if (m_oOptions.m_bModeSimple)
                        {
                            ModePleinEcran(false);
                        }
                        else if (m_oOptions.m_bTransparence)
                        {
                            TransparencyKey = m_oOptions.m_oColor;
                        }
                        else
                        {
                            TransparencyKey = Color.Empty;
                        }
                    }

                    // Label visibility follows the new m_bVoirIndex at once, without waiting for
                    // the next afficherInfos. FinDePage returns false when no list is loaded, so
                    // IsLastImage is read only when a list exists.
                    if (DebutDePage())
                    {
                        lblIndex.Visible = m_oOptions.m_bVoirIndex;
                    }

                    if (FinDePage() && !m_oListImage.IsLastImage)
                    {
                        lblSuite.Visible = m_oOptions.m_bVoirIndex;
                    }

                    // Simple mode removes the border and any transparency; leaving simple mode
                    // restores a sizable frame unless the window is in fullscreen.
                    if (m_oOptions.m_bModeSimple)
                    {
                        FormBorderStyle = FormBorderStyle.None;
                        TransparencyKey = Color.Empty;
                    }
                    else
                    {
                        if (FormBorderStyle != FormBorderStyle.Sizable && !m_bPleinEcran)
                        {
                            FormBorderStyle = FormBorderStyle.Sizable;
                        }
                    }

                    // Taille image
                    TailleImage();
                }

                // Hides the cursor again to balance the Show done before the dialog, under the
                // same fullscreen condition.
                if (m_bPleinEcran && !m_oOptions.m_bCurseurPE)
                {
                    Cursor.Hide();
                }

                lOptionsForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problème d'affichage des options :\n"
                               + "[" + ex.Message + "]"
                               , "Exception - AfficherOptions"
                               , MessageBoxButtons.OK
                               , MessageBoxIcon.Error);
            }
            InputOn();
        }

        /// <summary>
        /// Colours the picture, the panel and the two labels. With m_bColorImg the panel colour is
        /// computed from the image by CUtil.ColorImage; otherwise it is the option colour. lblIndex
        /// sits on the panel colour, while lblSuite uses the inverse scheme.
        /// </summary>
        private void MajCouleurDeFond()
        {
            ImageBD.BackColor = m_oOptions.m_oColor;
            if (m_oOptions.m_bColorImg)
            {
                pnlImage.BackColor = CUtil.ColorImage(ImageBD.Image, m_oOptions.m_oColor);
                lblIndex.BackColor = pnlImage.BackColor;
                lblSuite.ForeColor = lblIndex.BackColor;
            }
            else
            {
                pnlImage.BackColor = m_oOptions.m_oColor;
                lblIndex.BackColor = pnlImage.BackColor;
                lblSuite.ForeColor = lblIndex.BackColor;
            }

            // Text colour depends on the panel's brightness: a white panel (brightness 1.0) gets
            // black index text and a black lblSuite box with the panel colour as its text, while a
            // dark panel gets white index text.
            if (pnlImage.BackColor.GetBrightness() > 0.6)
            {
                lblIndex.ForeColor = Color.Black;
                lblSuite.BackColor = lblIndex.ForeColor;
            }
            else
            {
                lblIndex.ForeColor = Color.White;
                lblSuite.BackColor = lblIndex.ForeColor;
            }
        }

        /// <summary>
        /// Draws img into a new bitmap of the same size with its alpha scaled through Matrix33.
        /// Because opacity is an int, only whole factors are possible: 0 gives a fully transparent
        /// copy and 1 an unchanged one.
        /// </summary>
        private Bitmap PictureBoxFadeIn(Image img, int opacity)
        {
            Bitmap bmp = new Bitmap(img.Width, img.Height);  //Used for the resulting image
            Graphics graphics = Graphics.FromImage(bmp); //Used to draw the resulting image

            ColorMatrix colormatrix = new ColorMatrix();
            colormatrix.Matrix33 = opacity;
            ImageAttributes imgAttribute = new ImageAttributes();
            imgAttribute.SetColorMatrix(colormatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            graphics.DrawImage(img, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imgAttribute);
            graphics.Dispose();

            return bmp;
        }

        /// <summary>
        /// Cross-fades from pImage1 to pImage2 in four frames, with lAlpha at 240, 190, 140 and 90
        /// (weights of about 0.94, 0.75, 0.55 and 0.35), 30 ms apart. It then moves to the next
        /// page through ImageSuivante, which advances the list index. Only the F key calls it.
        /// </summary>
        private void FadeInImage(Image pImage1, Image pImage2, double pFactor = 1f)
        {
            InputOff();

            for (int lAlpha = 240; lAlpha >= 50; lAlpha -= 50)
            {
                ImageBD.Image = CUtil.FadeImages_3(pImage1, pImage2, lAlpha / 255f, pFactor);
                TailleImage();
                Refresh();
                System.Threading.Thread.Sleep(30);
            }
            afficherImage(m_oListImage.ImageSuivante());
            InputOn();
        }

        /// <summary>
        /// Blends two images on a canvas the size of image1: image1 is drawn with alpha scaled by
        /// opacity and image2 over it with 1 - opacity. The result is then scaled by 1 / pFactor,
        /// so a pFactor of 0.25 enlarges it four times.
        /// </summary>
        public Image SaveTransitions(Image image1, Image image2, float opacity, double pFactor = 1f)
        {
            //create a Bitmap the Size of the original photograph
            Bitmap output = new Bitmap(image1.Width, image1.Height);

            //load the Bitmap into a Graphics object 
            Graphics graphics = Graphics.FromImage(output);

            //create a ColorMatrix object  
            ColorMatrix matrix = new ColorMatrix();
            // Matrix33 is the alpha multiplier of the colour matrix; the other diagonal entries
            // stay at 1, so colours are kept.
            matrix.Matrix33 = opacity;
            ImageAttributes imgAttribute = new ImageAttributes();
            imgAttribute.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            ColorMatrix matrix2 = new ColorMatrix();
            matrix2.Matrix33 = 1 - opacity;
            ImageAttributes imgAttribute2 = new ImageAttributes();
            imgAttribute2.SetColorMatrix(matrix2, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            graphics.DrawImage(image1, new Rectangle(0, 0, image1.Width, image1.Height), 0,0,image1.Width,image1.Height ,GraphicsUnit.Pixel, imgAttribute); 
            graphics.DrawImage(image2, new Rectangle(0, 0, image2.Width, image2.Height), 0, 0, image2.Width, image2.Height, GraphicsUnit.Pixel, imgAttribute2);

            // The scale is the inverse of pFactor, so images reduced by that factor before
            // blending come back to their size.
            return CUtil.resizeImage(output, 1 / pFactor);
        }

        /// <summary>
        /// Shows a copy of the image under one overlay of the panel colour at alpha pAlpha and
        /// refreshes the window; the image passed in is returned unchanged.
        /// </summary>
        private Image FadeImage(Image pImage, int pAlpha)
        {
            Bitmap bmp = new Bitmap(pImage);
            // Half of a pen this wide is the image width W, and no pixel lies farther than
            // W·H/√(W²+H²) ≤ W from the corner-to-corner line, so a single diagonal stroke covers
            // the whole bitmap.
            float fTailleCrayon = bmp.Width*2;
            Bitmap bmp1 = (Bitmap)bmp.Clone();

            using (Graphics gfx = Graphics.FromImage(bmp1))
            {
                Pen crayon = new Pen(Color.FromArgb(pAlpha, pnlImage.BackColor), fTailleCrayon);
                gfx.DrawLine(crayon, -1, -1, bmp1.Width, bmp1.Height);
                gfx.Save();
                ImageBD.Image = bmp1;
                Refresh();
            }

            return pImage;
        }

        /// <summary>
        /// Fade-in: six frames with the panel-colour overlay at alpha 240, 200, 160, 120, 80 and
        /// 40, 20 ms apart, so the page emerges from the background colour. With m_bColorImg the
        /// panel is first recoloured from the image using m_oFadeColor.
        /// </summary>
        private void FadeInImage(Image pImage)
        {
            Bitmap bmp = new Bitmap(pImage);
            float fTailleCrayon = bmp.Width*2;
            if (m_oOptions.m_bColorImg)
            {
                pnlImage.BackColor = CUtil.ColorImage(pImage, m_oOptions.m_oFadeColor);
            }
            for (int lAlpha = 240; lAlpha >= 40; lAlpha -= 40)
            {
                // Each frame draws on a fresh clone of the working copy, so the overlays do not
                // add up from frame to frame.
                Bitmap bmp1 = (Bitmap)bmp.Clone();
                Image lPrevious = ImageBD.Image;

                using (Graphics gfx = Graphics.FromImage(bmp1))
                {
                    Pen crayon = new Pen(Color.FromArgb(lAlpha, pnlImage.BackColor), fTailleCrayon);
                    gfx.DrawLine(crayon, -1, -1, bmp1.Width, bmp1.Height);
                    crayon.Dispose();
                    gfx.Save();
                    ImageBD.Image = bmp1;
                    Refresh();
                }
                // The previous frame is disposed unless it is pImage itself; afficherImage passes
                // the displayed image, which must survive because it is put back at the end.
                if (lPrevious != pImage) lPrevious.Dispose();

                System.Threading.Thread.Sleep(20);
            }
            // The final frame is replaced by the real image and then disposed together with the
            // working copy.
            Image lLast = ImageBD.Image;
            ImageBD.Image = pImage;
            lLast.Dispose();
            bmp.Dispose();
        }

        /// <summary>
        /// Fade-out: six frames with the overlay rising from alpha 40 to 240. The window is left
        /// showing the most covered frame, which the caller replaces when it loads the next page.
        /// </summary>
        private void FadeOutImage(Image pImage)
        {
            Bitmap bmp = new Bitmap(pImage);
            float fTailleCrayon = bmp.Width*2;

            for (int lAlpha = 40; lAlpha <= 240; lAlpha += 40)
            {
                Bitmap bmp1 = (Bitmap)bmp.Clone();
                Image lPrevious = ImageBD.Image;

                using (Graphics gfx = Graphics.FromImage(bmp1))
                {
                    Pen crayon = new Pen(Color.FromArgb(lAlpha, pnlImage.BackColor), fTailleCrayon);
                    gfx.DrawLine(crayon, -1, -1, bmp1.Width, bmp1.Height);
                    crayon.Dispose();
                    gfx.Save();
                    ImageBD.Image = bmp1;
                    Refresh();
                }
                if (lPrevious != pImage) lPrevious.Dispose();

                System.Threading.Thread.Sleep(20);
            }
            bmp.Dispose();
        }

        private void AfficherGoto()
        {
            // The dialog is built on first use under a wait cursor and then reused until
            // chargerFichier discards it.
            if (m_oGotoForm == null)
            {
                Cursor = Cursors.WaitCursor;
                m_oGotoForm = new frmGoTo(m_oListImage);
                Cursor = Cursors.Default;
            }
            // A page is applied only on OK and when Page is not negative; the list index is set
            // and the page at that index is shown.
            if (m_oGotoForm.ShowDialog()==DialogResult.OK)
            {
                if(m_oGotoForm.Page >= 0)
                {
                    m_oListImage.Index = m_oGotoForm.Page;
                    afficherImage(m_oListImage.ImageCourante());
                }
            }
        }

        /// <summary>
        /// Same pattern with frmGoTo2, which receives the index at creation time only; later calls
        /// reuse the same form. Its Page is applied whatever the dialog result, as long as it is
        /// not negative.
        /// </summary>
        private void AfficherGoto2()
        {
            if (m_oGotoForm2 == null)
            {
                Cursor = Cursors.WaitCursor;
                m_oGotoForm2 = new frmGoTo2(m_oListImage,m_oListImage.Index);
                Cursor = Cursors.Default;
            }
            m_oGotoForm2.ShowDialog();
            if (m_oGotoForm2.Page >= 0) {
                m_oListImage.Index = m_oGotoForm2.Page;
                afficherImage(m_oListImage.ImageCourante());
            }
        }
        /// <summary>
        /// Draws the image stretched to exactly the given size with bicubic filtering; the aspect
        /// ratio is not preserved.
        /// </summary>
        internal static Image resizeImage(Image imgToResize,Size size) {

            int destWidth = size.Width;
            int destHeight = size.Height;

            Bitmap bitmap = new Bitmap(destWidth, destHeight);

            Graphics g = Graphics.FromImage(bitmap);

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();


            return bitmap;
        }
        /// <summary>
        ///     Display an image to the format
        /// </summary>
        /// <param name="pImageFile_E">Sting - Filename of the image to diplay</param>
        /// <returns>Boolean - Success / Fail</returns>
        private bool afficherImage(Image pImageFile_E)
        {
            // Returns false without changing anything when the image is null, and callers then
            // fall back to afficherInfosNull. Otherwise it locks input, swaps the image in, sizes
            // it, optionally fades it in, then unlocks, recolours and repaints.
            try
            {
                if (pImageFile_E != null)
                {
                    InputOff();
                    // The previous page's bitmap is disposed before it is replaced.
                    ImageBD.Image.Dispose();
                    // Autocrop is skipped for images that ImageAnimator can animate, so their
                    // frames are kept.
                    if (m_oOptions.m_bAutocrop && (!ImageAnimator.CanAnimate(pImageFile_E)))
                    {
                        try
                        {

                            // The crop level comes from m_iAutocrop. If cropping throws, the catch
                            // below shows the uncropped image instead.
                            ImageBD.Image = CAutoCrop.ApplyAutoCrop((Bitmap)pImageFile_E, m_oOptions.m_iAutocrop);
                        }
                        catch (Exception)
                        {
                            ImageBD.Image = pImageFile_E;
                        }
                    } else
                    {
                        ImageBD.Image = pImageFile_E;
                    }

                    // Top is reset before sizing so that TailleImage places the new page from its
                    // top.
                    ImageBD.Top = 0;
                    TailleImage();
                    if (m_oOptions.m_bFade)
                    {
                        // The fade starts from the already sized image, and its last step puts
                        // this same image back.
                        FadeInImage(ImageBD.Image);
                    }

                    // The lock is not lifted here: the timer starts, and bDisableInput is cleared
                    // only at its next tick.
                    InputOn();

                    // Colours are recomputed after the swap because the panel colour may be
                    // derived from the new image.
                    MajCouleurDeFond();
                    Refresh();

                    return true;
                }
            }
            catch (Exception ex)
            {
                // On failure the timer is still restarted, so input is not left locked, and false
                // is returned after the message.
                InputOn();
                MessageBox.Show("Problème d'affichage de l'image : " + "\n"
                                 + pImageFile_E + "\n"
                                 + "[" + ex.Message + "]"
                                , "Exception - afficherImage"
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Error);
            }

            return false;
        }

        /// <summary>
        ///     Display the next image
        /// </summary>
        private void afficherImageSuivante()
        {
            // Before the next page is loaded, the current one leaves with an animation. When fade
            // is off and VitesseVal is not negative, m_iTransitionImage chooses a slide; when fade
            // is on, FadeOutImage is used. On the last page the method goes to the next volume
            // when m_bVolumeSuivant allows it.
            try
            {
                if (!m_oListImage.IsLastImage)
                {
                    if ((!m_oOptions.m_bFade) && (m_oOptions.VitesseVal >= 0))
                    {
                        switch (m_oOptions.m_iTransitionImage)
                        {
                            // Transition 0 slides the page up until its bottom leaves, 1 slides it
                            // down past the window's height, 2 slides it left and 3 slides it
                            // right; any other value moves on with no animation.
                            case 0: DefilerImageV(ImageBD.Top, - ImageBD.Height, true);
                                break;
                            case 1: DefilerImageV(ImageBD.Top,this.Height,true);
                                break;
                            case 2: DefilerImageH(ImageBD.Left, - ImageBD.Width, true);
                                break;
                            case 3: DefilerImageH(ImageBD.Left, this.Width, true);
                                break;
                            
                            default:
                                break;
                        }                        
                    }
                    else
                    {
                        if (m_oOptions.m_bFade)
                        {
                            FadeOutImage(ImageBD.Image);
                        }
                    }

                    // ImageSuivante advances the index; if the new page cannot be shown, the error
                    // display replaces it.
                    if (!afficherImage(m_oListImage.ImageSuivante()))
                    {
                        afficherInfosNull();
                    }
                }
                else
                {
                    // Past the last page, the next volume is offered only when that option is set;
                    // otherwise the key does nothing.
                    if (m_oOptions.m_bVolumeSuivant)
                    {
                        afficherVolumeSuivant();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problème d'affichage de l'image suivante." + Environment.NewLine
                             + "[" + ex.Message + "]"
                             , "Exception - afficherImageSuivante"
                             , MessageBoxButtons.OK
                             , MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Blends two images into a new bitmap the size of src1 and shows it, then moves m_Alpha
        /// one step so that repeated calls pulse between the two images.
        /// </summary>
        private void DisplayFrame(Image picSrc1, Image picSrc2)
        {
            Bitmap src1 = (Bitmap)picSrc1.Clone();
            Bitmap src2 = (Bitmap)picSrc2.Clone();

            ImageAttributes imageAttributes = new ImageAttributes();

            Bitmap dst = new Bitmap(src1.Width, src1.Height);
            Graphics dstGraphics = Graphics.FromImage(dst);

            GraphicsUnit units = GraphicsUnit.Pixel;
            Rectangle destRect = Rectangle.Round(src1.GetBounds(ref units));

            // The zeroed fourth row discards the source alpha and the last row adds m_Alpha, so
            // every pixel of src1 is drawn with alpha exactly m_Alpha, whatever its own alpha.
            ColorMatrix blendMatrix = new ColorMatrix(new float[][]{ 
                            new float[] {1,0,0,0,0}, 
                            new float[] {0,1,0,0,0}, 
                            new float[] {0,0,1,0,0}, 
                            new float[] {0,0,0,0,0},
                            new float[] {0,0,0,m_Alpha,1} });
            imageAttributes.SetColorMatrix(blendMatrix);

            dstGraphics.DrawImage(src1, destRect,                   // Destination rectangle
                                    0, 0,                           // upper-left corner of source rectangle
                                    src1.Width,                     // Width of source rectangle
                                    src1.Height,                    // Height of source rectangle
                                    GraphicsUnit.Pixel,             // Unit of measurment
                                    imageAttributes);               // Image attributes

            // src2 is drawn over src1 with the complementary alpha 1 - m_Alpha, using src1's size
            // as its source rectangle.
            ColorMatrix blendMatrix1 = new ColorMatrix(new float[][]{ 
                            new float[] {1,0,0,0,0}, 
                            new float[] {0,1,0,0,0}, 
                            new float[] {0,0,1,0,0}, 
                            new float[] {0,0,0,0,0},
                            new float[] {0,0,0,1-m_Alpha,1} });
            imageAttributes.SetColorMatrix(blendMatrix1);

            dstGraphics.DrawImage(src2, destRect,                   // Destination rectangle
                                    0, 0,                           // upper-left corner of source rectangle
                                    src1.Width,                     // Width of source rectangle
                                    src1.Height,                    // Height of source rectangle
                                    GraphicsUnit.Pixel,             // Unit of measurment
                                    imageAttributes);

            ImageBD.Image = dst;
            ImageBD.Refresh();

            // The step starts at +0.05. After about twenty calls m_Alpha passes 1, is clamped to 1
            // and the step becomes -0.05; it reverses again when it falls below 0.
            m_Alpha += m_DAlpha;
            if (m_Alpha > 1f)
            {
                m_Alpha = 1f;
                m_DAlpha *= -1f;
            }
            else if (m_Alpha < 0f)
            {
                m_Alpha = 0f;
                m_DAlpha *= -1f;
            }
        }

        /// <summary>
        /// Same blend as above with a fixed weight pAlpha and no change to m_Alpha. It ends with
        /// Application.DoEvents instead of Refresh, so pending window messages, including input,
        /// are handled before it returns.
        /// </summary>
        private void DisplayFrame(Image picSrc1, Image picSrc2, float pAlpha)
        {

            Bitmap src1 = (Bitmap)picSrc1.Clone();
            Bitmap src2 = (Bitmap)picSrc2.Clone();

            ImageAttributes imageAttributes = new ImageAttributes();

            Bitmap dst = new Bitmap(src1.Width, src1.Height);
            Graphics dstGraphics = Graphics.FromImage(dst);

            GraphicsUnit units = GraphicsUnit.Pixel;
            Rectangle destRect = Rectangle.Round(src1.GetBounds(ref units));

            ColorMatrix blendMatrix = new ColorMatrix(new float[][]{ 
                            new float[] {1,0,0,0,0}, 
                            new float[] {0,1,0,0,0}, 
                            new float[] {0,0,1,0,0}, 
                            new float[] {0,0,0,0,0},
                            new float[] {0,0,0,pAlpha,1} });
            imageAttributes.SetColorMatrix(blendMatrix);

            dstGraphics.DrawImage(src1, destRect,                   // Destination rectangle
                                    0, 0,                           // upper-left corner of source rectangle
                                    src1.Width,                     // Width of source rectangle
                                    src1.Height,                    // Height of source rectangle
                                    GraphicsUnit.Pixel,             // Unit of measurment
                                    imageAttributes);               // Image attributes

            ColorMatrix blendMatrix1 = new ColorMatrix(new float[][]{ 
                            new float[] {1,0,0,0,0}, 
                            new float[] {0,1,0,0,0}, 
                            new float[] {0,0,1,0,0}, 
                            new float[] {0,0,0,0,0},
                            new float[] {0,0,0,1-pAlpha,1} });
            imageAttributes.SetColorMatrix(blendMatrix1);

            dstGraphics.DrawImage(src2, destRect,                   // Destination rectangle
                                    0, 0,                           // upper-left corner of source rectangle
                                    src1.Width,                     // Width of source rectangle
                                    src1.Height,                    // Height of source rectangle
                                    GraphicsUnit.Pixel,             // Unit of measurment
                                    imageAttributes);

            ImageBD.Image = dst;
            Application.DoEvents();

        }

        /// <summary>
        /// Offers to open the next volume. Nothing happens when VolumeSuivant returns an empty
        /// string, and input stays locked while the question is open.
        /// </summary>
        private void afficherVolumeSuivant()
        {
            try
            {
                InputOff();
                string lNextVolume = m_oListImage.VolumeSuivant();
                if (lNextVolume.Length > 0)
                {
                    // Whether the next volume is in another series is read from the ">|" marker
                    // that afficherInfos puts on lblSuite, so it relies on afficherInfos having
                    // run at the bottom of the last page.
                    bool bLastSerie = lblSuite.Text.Contains(">|");
                    if (bLastSerie)
                    {
                        MessageBox.Show("This was the last image of the current serie.");
                    }

                    // frmNextVolume is shown only when its bOK flag is set after construction. In
                    // fullscreen it is made topmost and the cursor is shown while it is open.
                    frmNextVolume lFrmNextVolume = new frmNextVolume(lNextVolume, bLastSerie);
                    if (lFrmNextVolume.bOK)
                    {
                        if (m_bPleinEcran)
                        {
                            lFrmNextVolume.TopMost = true;
                        }

                        if (m_bPleinEcran && !m_oOptions.m_bCurseurPE)
                        {
                            Cursor.Show();
                        }

                        // Yes loads the next volume through the short chargerFichier overload, so
                        // it is not added to the recent list and opens at its default page.
                        if (lFrmNextVolume.ShowDialog() == DialogResult.Yes)
                        {
                            chargerFichier(lNextVolume);
                        }

                        if (m_bPleinEcran && !m_oOptions.m_bCurseurPE)
                        {
                            Cursor.Hide();
                        }

                    }
                    // Closed whether or not it was shown; InputOn follows in both the normal and
                    // the exception path.
                    lFrmNextVolume.Close();
                }
                InputOn();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problème du volume suivant." + Environment.NewLine
                               + "[" + ex.Message + "]"
                               , "Exception - afficherVolumeSuivant"
                               , MessageBoxButtons.OK
                               , MessageBoxIcon.Error);
                InputOn();
            }
        }

        /// <summary>
        /// True when the bottom of the picture is at or above the panel's bottom, meaning Top ≤
        /// panel height − picture height. With an 800-pixel panel and a 2000-pixel picture this
        /// holds once Top ≤ -1200; a short picture at Top 0 is always at its end. It is false while
        /// no list is loaded.
        /// </summary>
        private bool FinDePage()
        {
            if (((ImageBD.Top) > (pnlImage.Height - ImageBD.Height))
                || (m_oListImage == null))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True at the top of the page, or for a short picture centred vertically, whose Top is
        /// then positive.
        /// </summary>
        private bool DebutDePage()
        {
            if ((ImageBD.Top == 0)
                || (m_oOptions.m_bCentreV && (ImageBD.Top > 0)))
            {
                return true;
            }
            return false;
        }

        private void afficherPasSuivant()
        {
            afficherPasSuivant(false);
        }

        /// <summary>
        /// A forward step: at the end of the page it goes to the next page. Otherwise it scrolls by
        /// PasVal percent of the panel height, or half of that: with an 800-pixel panel and PasVal
        /// 75 the step is 600, or 300 for a half step.
        /// </summary>
        private void afficherPasSuivant(bool pDemi_I)
        {
            if (FinDePage())
            {
                afficherImageSuivante();
                return;
            }

            int lNouveauTop = (ImageBD.Top) - (pnlImage.Height * m_oOptions.PasVal / 100);
            if (pDemi_I)
            {
                lNouveauTop = (ImageBD.Top) - (pnlImage.Height * m_oOptions.PasVal / 100) / 2;
            }

            // If less than 1.1 panel heights of picture would remain below the new top, the page
            // snaps to bottom alignment. With a 2000-pixel picture and an 800-pixel panel, moving
            // from -600 to -1200 gives -1200 - 880 = -2080 < -2000, so Top becomes -1200; moving
            // from 0 to -600 does not snap.
            if (lNouveauTop - pnlImage.Height*1.1 < -ImageBD.Height)
            {
                lNouveauTop = -ImageBD.Height + pnlImage.Height;
            }

            // The scroll is animated from the current Top to the target, then the labels are
            // updated for the new position.
            DefilerImageV(ImageBD.Top, lNouveauTop, false);
            afficherInfos();
        }

        /// <summary>
        /// A backward step does not scroll a page's worth: a scrolled page jumps straight back to
        /// its top, and a page already at its top goes to the previous page.
        /// </summary>
        private void afficherPasPrecedent()
        {
            if (ImageBD.Top < 0)
            {
                ImageBD.Top = 0;
                afficherInfos();
            }
            else
            {
                afficherImagePrecedente();
            }
        }

        private void afficherImagePrecedente()
        {
            // Nothing happens on the first page. Otherwise the current image is faded out if fade
            // is on, disposed, and the previous page is loaded, with the error display as
            // fallback.
            if (m_oListImage.Index > 0)
            {
                if (m_oOptions.m_bFade)
                {
                    FadeOutImage(ImageBD.Image);
                }

                ImageBD.Image.Dispose();
                if (!afficherImage(m_oListImage.ImagePrecedente()))
                {
                    afficherInfosNull();
                }
            }
        }

        /// <summary>
        /// Jumps to the first page of the list; the result of afficherImage is not checked here.
        /// </summary>
        private void afficherImageDebut()
        {
            afficherImage(m_oListImage.ImageDebut());
        }

        /// <summary>
        /// Jumps to the last page of the list, with no error display if it cannot be shown.
        /// </summary>
        private void afficherImageFin()
        {
            afficherImage(m_oListImage.ImageFin());
        }

        /// <summary>
        ///     Workaround for slow scrolling
        ///     Used for Next/Prev image transition & first/last image
        /// </summary>
        /// <param name="pDebut_E">Int - Start Top</param>
        /// <param name="pFin_E">Int - End Top</param>
        /// <param name="pRapide_E">Bool - faster (x 2)</param>
        private void DefilerImageV(int pDebut_E, int pFin_E, bool pRapide_E)
        {
            // Skipped entirely while input is locked, including the final Top assignment, so a
            // call during a lock leaves the page where it was. A negative VitesseVal means no
            // animation and a direct jump to pFin_E.
            if (!bDisableInput)
            {
                if (m_oOptions.VitesseVal >= 0)
                {
                    InputOff();
                    // A fast scroll sizes the step from the picture height plus the distance
                    // already scrolled, while a normal scroll sizes it from the panel height; both
                    // are divided by VitesseVal, which is also the pause in milliseconds between
                    // frames.
                    int lPasPixel;
                    if (pRapide_E)
                    {
                        if (ImageBD.Top <= 0)
                        {
                            lPasPixel = (ImageBD.Height - ImageBD.Top) / m_oOptions.VitesseVal;
                        }
                        else
                        {
                            lPasPixel = (ImageBD.Height + ImageBD.Top) / m_oOptions.VitesseVal;
                        }
                    }
                    else
                    {
                        lPasPixel = pnlImage.Height / m_oOptions.VitesseVal;
                    }

                    // A step of 0, when the divided height is smaller than VitesseVal, skips the
                    // animation. A positive step is negated when moving down, so the loops below
                    // can always use i -= lPasPixel.
                    if (lPasPixel > 0)
                    {
                        if (pDebut_E < pFin_E)
                        {
                            lPasPixel = -lPasPixel;
                        }
                        int lPause = m_oOptions.VitesseVal;
                        // The step is doubled, and doubled again for a fast scroll. With an
                        // 800-pixel panel and VitesseVal 10, the step is 160 pixels every 10 ms,
                        // so scrolling from 0 to -600 shows 0, -160, -320 and -480 before Top is
                        // set to -600.
                        lPasPixel = lPasPixel*2;
                        if (pRapide_E)
                        {
                            lPasPixel = lPasPixel * 2;
                        }

                        if (pDebut_E > pFin_E)
                        {
                            for (int i = pDebut_E; i > pFin_E; i -= lPasPixel)
                            {
                                ImageBD.Top = i;
                                Thread.Sleep(lPause);
                                Refresh();
                            }
                        }
                        else
                        {
                            for (int i = pDebut_E; i < pFin_E; i -= lPasPixel)
                            {
                                ImageBD.Top = i;
                                Thread.Sleep(lPause);
                                Refresh();
                            }
                        }
                    }
                    // The timer restarts and the lock lasts until its next tick.
                    InputOn();
                 }
                // The final position is always set exactly, because the loop steps may stop short
                // of the target.
                ImageBD.Top = pFin_E;
            }
        }

        
        /// <summary>
        /// Horizontal slide used by transitions 2 and 3. The step is the panel width divided by
        /// VitesseVal, multiplied by 4 and by 2 more when fast, with a pause of VitesseVal ms
        /// between frames. It sets and clears bDisableInput directly rather than through the timer.
        /// </summary>
        private void DefilerImageH(int pDebut_E, int pFin_E, bool pRapide_E)
        {
            if (!bDisableInput)
            {
                if (m_oOptions.VitesseVal >= 0)
                {
                    bDisableInput = true;

                    int lPasPixel;
                    lPasPixel = pnlImage.Width / m_oOptions.VitesseVal;

                    if (lPasPixel > 0)
                    {
                        int lPause = m_oOptions.VitesseVal;
                        lPasPixel = lPasPixel *4 ;
                        if (pRapide_E)
                        {
                            lPasPixel = lPasPixel * 2;
                        }

                        // The direction is chosen by comparing the bounds, so the step stays
                        // positive and is added or subtracted accordingly.
                        if (pDebut_E < pFin_E)
                        {
                            for (int i = pDebut_E; i < pFin_E; i += lPasPixel)
                            {
                                ImageBD.Left= i;
                                Thread.Sleep(lPause);
                                Refresh();
                            }
                        }
                        else
                        {
                            for (int i = pDebut_E; i > pFin_E; i -= lPasPixel)
                            {
                                ImageBD.Left = i;
                                Thread.Sleep(lPause);
                                Refresh();
                            }
                        }
                    }
                    bDisableInput = false;
                }
                // The end position is applied even when the animation was skipped.
                ImageBD.Left = pFin_E;
                
            }
        }
        /// <summary>
        ///     Event : Windows Resize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResize(object sender, EventArgs e)
        {
            // The lock also guards against re-entry: in eZIMAGE and simple mode TailleImage sets
            // the window size, which raises Resize again, and that nested call returns at once.
            // Resizes that arrive during any other lock are ignored.
            if (!bDisableInput)
            {
                bDisableInput = true;
                ImageBD.Top = 0;
                if (ImageBD.Image != null)
                {
                    TailleImage();
                }
                // If a scrolled page no longer reaches the panel bottom, it is bottom-aligned, or
                // put back at the top when it is shorter than the panel.
                if (ImageBD.Top < 0)
                {
                    if ((ImageBD.Height + ImageBD.Top) < pnlImage.Height)
                    {
                        if (ImageBD.Height < pnlImage.Height)
                        {
                            ImageBD.Top = 0;
                        }
                        else
                        {
                            ImageBD.Top = pnlImage.Height - ImageBD.Height;
                        }
                    }
                }
                afficherInfos();
                // Cleared directly rather than through the timer, so input is accepted as soon as
                // the resize is done.
                bDisableInput = false;
            }
        }

        /// <summary>
        ///     Calculate the size of the current image
        /// </summary>
        private void TailleImage()
        {
            // Sizes and places the picture for the current zoom mode and alignment, then refreshes
            // the labels. In simple mode the window itself takes the image's exact size. Errors
            // are only reported.
            try
            {
                if (!m_oOptions.m_bModeSimple)
                {
                    switch (m_oOptions.m_eZoomType)
                    {
                        // No zoom: AutoSize makes the control match the image's pixel size.
                        case CUtil.teZoom.eZNONE:
                            ImageBD.SizeMode = PictureBoxSizeMode.AutoSize;
                            break;
                        // Shrink to width only: a 2000x3000 image in a 1000-pixel-wide panel
                        // becomes 1000x1500, and narrower images keep their natural size.
                        case CUtil.teZoom.eZAUTO:
                            if (pnlImage.Width < ImageBD.Image.Width)
                            {
                                ImageBD.SizeMode = PictureBoxSizeMode.Zoom;
                                ImageBD.Width = pnlImage.Width;
                                ImageBD.Height = ImageBD.Image.Height * ImageBD.Width / ImageBD.Image.Width;
                            }
                            else
                            {
                                ImageBD.SizeMode = PictureBoxSizeMode.Normal;
                                ImageBD.Width = ImageBD.Image.Width;
                                ImageBD.Height = ImageBD.Image.Height;
                            }
                            break;
                        // Percentage zoom: 150% of 1000x1400 gives 1500x2100 using integer
                        // division; exactly 100% falls back to AutoSize.
                        case CUtil.teZoom.eZFACTOR:
                            if (m_oOptions.m_iZoomFacteur != 100)
                            {
                                
                                ImageBD.SizeMode = PictureBoxSizeMode.StretchImage;
                                ImageBD.Width = ImageBD.Image.Width * m_oOptions.m_iZoomFacteur / 100;
                                ImageBD.Height = ImageBD.Image.Height * m_oOptions.m_iZoomFacteur / 100;
                            }
                            else
                            {
                                ImageBD.SizeMode = PictureBoxSizeMode.AutoSize;
                            }
                            break;
                        // Fit the whole image when it is larger than the panel in either
                        // direction, using the tighter ratio. A 2000x1200 image in a 1000x800
                        // panel gives ratios of 0.5 in width and 0.67 in height, so it becomes
                        // 1000 wide and 1000·0.6 = 600 high.
                        case CUtil.teZoom.eZAUTOMAX:
                            double lRatioH = (double)pnlImage.Height / (double)ImageBD.Image.Height;
                            double lRatioW = (double)pnlImage.Width / (double)ImageBD.Image.Width;

                            if ((lRatioH < 1) || (lRatioW < 1))
                            {
                                if (lRatioW < lRatioH)
                                {
                                    double R = (double)ImageBD.Image.Height / (double)ImageBD.Image.Width;
                                    ImageBD.SizeMode = PictureBoxSizeMode.StretchImage;
                                    ImageBD.Width = pnlImage.Width;
                                    ImageBD.Height = (int)(ImageBD.Width * R);
                                    ImageBD.Left = 0;
                                }
                                else
                                {
                                    double R = (double)ImageBD.Image.Width / (double)ImageBD.Image.Height;
                                    ImageBD.SizeMode = PictureBoxSizeMode.StretchImage;
                                    ImageBD.Height = pnlImage.Height;
                                    ImageBD.Width = (int)(ImageBD.Height * R);
                                    ImageBD.Left = 0;
                                }
                            }
                            else
                            {
                                ImageBD.SizeMode = PictureBoxSizeMode.Normal;
                                ImageBD.Width = ImageBD.Image.Width;
                                ImageBD.Height = ImageBD.Image.Height;
                            }
                            break;
                        // The window is resized to the image size plus 10 pixels in width and 40
                        // in height, so the image is shown at its natural size.
                        case CUtil.teZoom.eZIMAGE:
                            ImageBD.Top = 0;
                            ImageBD.Left = 0;
                            Width = ImageBD.Image.Width + 10;
                            Height = ImageBD.Image.Height + 40;
                            ImageBD.SizeMode = PictureBoxSizeMode.AutoSize;
                            break;
                        default:
                            ImageBD.SizeMode = PictureBoxSizeMode.AutoSize;
                            break;
                    }

                    // Horizontal placement in a 1000-pixel panel for a 600-pixel picture: left 0,
                    // centre 200, right 400. A picture wider than the panel gets a negative Left
                    // when centred or right-aligned.
                    switch (m_oOptions.AlignementVal)
                    {
                        case CUtil.teCentrage.eGAUCHE:
                            ImageBD.Left = 0;
                            break;
                        case CUtil.teCentrage.eCENTRE:
                            ImageBD.Left = (pnlImage.Width - ImageBD.Width) / 2;
                            break;
                        case CUtil.teCentrage.eDROITE:
                            ImageBD.Left = pnlImage.Width - ImageBD.Width;
                            break;
                        default:
                            ImageBD.Left = 0;
                            break;
                    }

                    // A short picture is centred vertically or put at the top. A tall picture
                    // scrolled past its bottom is bottom-aligned, and a tall picture with a
                    // positive Top is put back at the top.
                    if (ImageBD.Height < pnlImage.Height)
                    {
                        if (m_oOptions.m_bCentreV)
                        {
                            ImageBD.Top = (pnlImage.Height - ImageBD.Height) / 2;
                        }
                        else
                        {
                            ImageBD.Top = 0;
                        }
                    }
                    else if (ImageBD.Top < 0)
                    {
                        if ((ImageBD.Height + ImageBD.Top) < pnlImage.Height)
                        {
                            ImageBD.Top = pnlImage.Height - ImageBD.Height;
                        }
                    }
                    else if (ImageBD.Top > 0)
                    {
                        if ((ImageBD.Height - ImageBD.Top) > pnlImage.Height)
                        {
                            ImageBD.Top = 0;
                        }
                    }
                }
                else
                {
                    // Simple mode ignores zoom and alignment and sizes the window to the image.
                    ImageBD.Top = 0;
                    ImageBD.Left = 0;
                    Width = ImageBD.Image.Width;
                    Height = ImageBD.Image.Height;
                    ImageBD.SizeMode = PictureBoxSizeMode.AutoSize;
                }
                // Runs last so that the scale shown in the title matches the new size.
                afficherInfos();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception - TailleImage", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies the same sizing rules to a new PictureBoxExt that holds a clone of pImage's
        /// image and returns it, leaving pImage itself unchanged. The window may still be resized
        /// in eZIMAGE and simple mode, and afficherInfos still reports on ImageBD. On error it
        /// returns pImage.
        /// </summary>
        private PictureBoxExt TailleImage(PictureBoxExt pImage)
        {
            try
            {
                PictureBoxExt lImg = new PictureBoxExt();
                // Cloning gives the new control its own image, so disposing either image does not
                // affect the other.
                lImg.Image = (Image)pImage.Image.Clone();
                lImg.Top = pImage.Top;
                lImg.Width = pImage.Width;
                lImg.Height = pImage.Height;
                lImg.Left = pImage.Left;
                lImg.Location = pImage.Location;
                if (!m_oOptions.m_bModeSimple)
                {
                    switch (m_oOptions.m_eZoomType)
                    {
                        case CUtil.teZoom.eZNONE:
                            lImg.SizeMode = PictureBoxSizeMode.AutoSize;
                            break;
                        case CUtil.teZoom.eZAUTO:
                            if (pnlImage.Width < lImg.Image.Width)
                            {
                                lImg.SizeMode = PictureBoxSizeMode.Zoom;
                                lImg.Width = pnlImage.Width;
                                lImg.Height = lImg.Image.Height * lImg.Width / lImg.Image.Width;
                            }
                            else
                            {
                                lImg.SizeMode = PictureBoxSizeMode.Normal;
                                lImg.Width = lImg.Image.Width;
                                lImg.Height = lImg.Image.Height;
                            }
                            break;
                        case CUtil.teZoom.eZFACTOR:
                            if (m_oOptions.m_iZoomFacteur != 100)
                            {
                                
                                lImg.SizeMode = PictureBoxSizeMode.StretchImage;
                                lImg.Width = lImg.Image.Width * m_oOptions.m_iZoomFacteur / 100;
                                lImg.Height = lImg.Image.Height * m_oOptions.m_iZoomFacteur / 100;
                            }
                            else
                            {
                                lImg.SizeMode = PictureBoxSizeMode.AutoSize;
                            }
                            break;
                        case CUtil.teZoom.eZAUTOMAX:
                            double lRatioH = (double)pnlImage.Height / (double)lImg.Image.Height;
                            double lRatioW = (double)pnlImage.Width / (double)lImg.Image.Width;

                            if ((lRatioH < 1) || (lRatioW < 1))
                            {
                                if (lRatioW < lRatioH)
                                {
                                    double R = (double)lImg.Image.Height / (double)lImg.Image.Width;
                                    lImg.SizeMode = PictureBoxSizeMode.StretchImage;
                                    lImg.Width = pnlImage.Width;
                                    lImg.Height = (int)(lImg.Width * R);
                                    lImg.Left = 0;
                                }
                                else
                                {
                                    double R = (double)lImg.Image.Width / (double)lImg.Image.Height;
                                    lImg.SizeMode = PictureBoxSizeMode.StretchImage;
                                    lImg.Height = pnlImage.Height;
                                    lImg.Width = (int)(lImg.Height * R);
                                    lImg.Left = 0;
                                }
                            }
                            else
                            {
                                lImg.SizeMode = PictureBoxSizeMode.Normal;
                                lImg.Width = lImg.Image.Width;
                                lImg.Height = lImg.Image.Height;
                            }
                            break;
                        case CUtil.teZoom.eZIMAGE:
                            lImg.Top = 0;
                            lImg.Left = 0;
                            Width = lImg.Image.Width + 10;
                            Height = lImg.Image.Height + 40;
                            lImg.SizeMode = PictureBoxSizeMode.AutoSize;
                            break;
                        default:
                            lImg.SizeMode = PictureBoxSizeMode.AutoSize;
                            break;
                    }

                    switch (m_oOptions.AlignementVal)
                    {
                        case CUtil.teCentrage.eGAUCHE:
                            lImg.Left = 0;
                            break;
                        case CUtil.teCentrage.eCENTRE:
                            lImg.Left = (pnlImage.Width - lImg.Width) / 2;
                            break;
                        case CUtil.teCentrage.eDROITE:
                            lImg.Left = pnlImage.Width - lImg.Width;
                            break;
                        default:
                            lImg.Left = 0;
                            break;
                    }

                    if (lImg.Height < pnlImage.Height)
                    {
                        if (m_oOptions.m_bCentreV)
                        {
                            lImg.Top = (pnlImage.Height - lImg.Height) / 2;
                        }
                        else
                        {
                            lImg.Top = 0;
                        }
                    }
                    else if (lImg.Top < 0)
                    {
                        if ((lImg.Height + lImg.Top) < pnlImage.Height)
                        {
                            lImg.Top = pnlImage.Height - lImg.Height;
                        }
                    }
                    else if (lImg.Top > 0)
                    {
                        if ((lImg.Height - lImg.Top) > pnlImage.Height)
                        {
                            lImg.Top = 0;
                        }
                    }
                }
                else
                {
                    lImg.Top = 0;
                    lImg.Left = 0;
                    Width = lImg.Image.Width;
                    Height = lImg.Image.Height;
                    lImg.SizeMode = PictureBoxSizeMode.AutoSize;
                }
                afficherInfos();
                return lImg;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception - TailleImage", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return pImage;
            }
        }


        /// <summary>
        ///     Event : Keyboard event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Navigation and zoom act on key release and are ignored while input is locked. With
            // no list loaded, only Insert, which opens a file, does anything.
            if (!bDisableInput)
            {
                try
                {
                    if (m_oListImage != null)
                    {
                        switch (e.KeyCode)
                        {
                            // Ctrl+Up toggles vertical centring for this session only; Up alone
                            // steps back.
                            case Keys.Up:
                                if (e.Control)
                                {
                                    m_oOptions.m_bCentreV = !m_oOptions.m_bCentreV;
                                    TailleImage();
                                }
                                else
                                {
                                    afficherPasPrecedent();
                                }
                                break;
                            // Ctrl+Down centres horizontally. Shift or Caps Lock makes Down a half
                            // step.
                            case Keys.Down:
                                if (e.Control)
                                {
                                    m_oOptions.AlignementVal = CUtil.teCentrage.eCENTRE;
                                    TailleImage();
                                }
                                else if (e.Shift || Control.IsKeyLocked(Keys.CapsLock))
                                {
                                    afficherPasSuivant(true);
                                }
                                else
                                {
                                    afficherPasSuivant();
                                }
                                break;
                            // Ctrl+Right and Ctrl+Left set the alignment; without Ctrl they change
                            // page.
                            case Keys.Right:
                                if (e.Control)
                                {
                                    m_oOptions.AlignementVal = CUtil.teCentrage.eDROITE;
                                    TailleImage();
                                }
                                else
                                {
                                    afficherImageSuivante();
                                }
                                break;
                            case Keys.Left:
                                if (e.Control)
                                {
                                    m_oOptions.AlignementVal = CUtil.teCentrage.eGAUCHE;
                                    TailleImage();
                                }
                                else
                                {
                                    afficherImagePrecedente();
                                }
                                break;
                            case Keys.Insert:
                                OuvrirFichier();
                                break;
                            case Keys.Home:
                                afficherImageDebut();
                                break;
                            // Ctrl+End asks for the next volume directly; End alone goes to the
                            // last page.
                            case Keys.End:
                                if (e.Control)
                                {
                                    afficherVolumeSuivant();
                                }
                                else
                                {
                                    afficherImageFin();
                                }
                                break;
                            // Jumps m_iSautImages pages forward and clamps at the last page: with
                            // 30 pages, index 25 and a jump of 10, the result 35 is out of range,
                            // so the index becomes 29.
                            case Keys.PageDown:
                                if (m_oListImage.Index + m_oOptions.m_iSautImages < m_oListImage.Count)
                                {
                                    m_oListImage.Index += m_oOptions.m_iSautImages;
                                }
                                else
                                {
                                    m_oListImage.Index = m_oListImage.Count - 1;
                                }
                                afficherImage(m_oListImage.ImageCourante());
                                break;
                            // Same jump backwards, clamped at the first page.
                            case Keys.PageUp:
                                if (m_oListImage.Index - m_oOptions.m_iSautImages >= 0)
                                {
                                    m_oListImage.Index -= m_oOptions.m_iSautImages;
                                }
                                else
                                {
                                    m_oListImage.Index = 0;
                                }
                                afficherImage(m_oListImage.ImageCourante());
                                break;
                            // Space steps forward, as a half step when Caps Lock is on or Shift
                            // alone is held.
                            case Keys.Space:
                                afficherPasSuivant(Control.IsKeyLocked(Keys.CapsLock) || (Control.ModifierKeys == Keys.Shift));
                                break;
                            // Zooming in switches to percentage zoom. If another mode was active,
                            // the factor is first taken from the displayed size, so an 800-pixel
                            // display of a 1600-pixel image starts from 50.
                            case Keys.Oemplus:
                            case Keys.Add:
                                if (m_oOptions.m_eZoomType != CUtil.teZoom.eZFACTOR)
                                {
                                    m_oOptions.m_iZoomFacteur = 100 * ImageBD.Width / ImageBD.Image.Width;
                                }
                                m_oOptions.m_eZoomType = CUtil.teZoom.eZFACTOR;
                                if (m_oOptions.m_iZoomFacteur < 1000)
                                {
                                    if (e.Control)
                                    {
                                        m_oOptions.m_iZoomFacteur = m_oOptions.m_iZoomFacteur * 2;
                                    }
                                    else
                                    {
                                        // Ctrl doubles the factor; otherwise it is rounded down to
                                        // a multiple of ten and raised by ten, so 57 becomes 60.
                                        // No change is made once the factor reaches 1000.
                                        m_oOptions.m_iZoomFacteur = (m_oOptions.m_iZoomFacteur / 10 * 10) + 10;
                                    }
                                    TailleImage();
                                    // TailleImage has just rewritten the title through
                                    // afficherInfos, so the zoom text is appended to the fresh
                                    // title.
                                    Text = Text + " (" + m_oOptions.m_sZoom + ")";
                                }
                                break;
                            // Zoom out. Ctrl halves the factor and rounds down to a multiple of
                            // five, so 75 becomes 35; otherwise it rounds down to ten and
                            // subtracts ten, so 57 becomes 40. No change is made once the factor
                            // is 10 or less.
                            case Keys.D6:
                            case Keys.Subtract:
                                if (m_oOptions.m_eZoomType != CUtil.teZoom.eZFACTOR)
                                {
                                    m_oOptions.m_iZoomFacteur = 100 * ImageBD.Width / ImageBD.Image.Width;
                                }
                                m_oOptions.m_eZoomType = CUtil.teZoom.eZFACTOR;
                                if (m_oOptions.m_iZoomFacteur > 10)
                                {
                                    if (e.Control)
                                    {
                                        m_oOptions.m_iZoomFacteur = (m_oOptions.m_iZoomFacteur / 2) / 5 * 5;
                                    }
                                    else
                                    {
                                        m_oOptions.m_iZoomFacteur = (m_oOptions.m_iZoomFacteur / 10 * 10) - 10;
                                    }
                                    TailleImage();
                                    Text = Text + " (" + m_oOptions.m_sZoom + ")";
                                }
                                break;
                            // Resets to no zoom at 100%.
                            case Keys.Multiply:
                                m_oOptions.m_eZoomType = CUtil.teZoom.eZNONE;
                                m_oOptions.m_iZoomFacteur = 100;
                                TailleImage();
                                Text = Text + " (" + m_oOptions.m_sZoom + ")";
                                break;
                            // Ctrl+0 restores width-fit zoom and the initial window size. Plain 0
                            // moves to the next zoom mode by its numeric value, wrapping at the
                            // number of teZoom values, and resets the factor to 100.
                            case Keys.D0:
                            case Keys.NumPad0:
                                if (e.Control)
                                {
                                    m_oOptions.m_eZoomType = CUtil.teZoom.eZAUTO;
                                    initForm();
                                    TailleImage();
                                }
                                else
                                {
                                    m_oOptions.m_iZoomFacteur = 100;
                                    m_oOptions.m_eZoomType = (CUtil.teZoom)(((int)m_oOptions.m_eZoomType + 1) % Enum.GetValues(typeof(CUtil.teZoom)).Length);
                                    TailleImage();
                                    Text = Text + " (" + m_oOptions.m_sZoom + ")";
                                }
                                break;
                            case Keys.G:
                                AfficherGoto();
                                break;
                            case Keys.H:
                                AfficherGoto2();
                                break;
                            // Reduces the current and next pages to a quarter, blends them, and
                            // then advances through FadeInImage.
                            case Keys.F:
                                Image image = CUtil.resizeImage(m_oListImage.Image(m_oListImage.Index),0.25);
                                Image image2 = CUtil.resizeImage(m_oListImage.Image(m_oListImage.Index+1),0.25);
                                FadeInImage(image,image2,0.25);
                                break;
                            // Ctrl with NumPad1 to NumPad5 picks a zoom mode by position, NumPad1
                            // giving value 0, as long as that position is below the number of
                            // teZoom values.
                            case Keys.NumPad1:
                            case Keys.NumPad2:
                            case Keys.NumPad3:
                            case Keys.NumPad4:
                            case Keys.NumPad5:
                                if (e.Control)
                                {
                                    int Pos = e.KeyCode - Keys.NumPad1;
                                    if (Pos < Enum.GetValues(typeof(CUtil.teZoom)).Length)
                                    {
                                        m_oOptions.m_eZoomType = (CUtil.teZoom)Pos;
                                        TailleImage();
                                        Text = Text + " (" + m_oOptions.m_sZoom + ")";
                                    }
                                }
                                break;
                            // Same choice with the digit keys 1 to 5 of the main keyboard.
                            case Keys.D1:
                            case Keys.D2:
                            case Keys.D3:
                            case Keys.D4:
                            case Keys.D5:
                                if (e.Control)
                                {
                                    if ((e.KeyCode - Keys.D1) < Enum.GetValues(typeof(CUtil.teZoom)).Length)
                                    {
                                        m_oOptions.m_eZoomType = (CUtil.teZoom)(e.KeyCode - Keys.D1);
                                        TailleImage();
                                        Text = Text + " (" + m_oOptions.m_sZoom + ")";
                                    }
                                }
                                break;
                        }
                    }
                    else if (e.KeyCode == Keys.Insert)
                    {
                        // With no list loaded, Insert still opens the file dialog.
                        OuvrirFichier();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Exception - OnKeyUp", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        ///     Event : Keyboard event 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter toggles fullscreen. Escape leaves fullscreen, or saves and quits when in a
            // window; the when clause ignores Escape while Ctrl is held.
            if (!bDisableInput)
            {
                try
                {
                    switch (e.KeyChar)
                    {
                        case (char)Keys.Enter:
                            ModePleinEcran();
                            e.Handled = true;
                            break;
                        case (char)Keys.Escape when (Control.ModifierKeys & Keys.Control) == 0:
                            if (m_bPleinEcran)
                            {
                                ModePleinEcran();
                            }
                            else
                            {
                                SaveAndExit();
                            }
                            e.Handled = true;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Exception - OnKeyPress", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        ///     Event : Mouse Up
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // A release counts as a click only if nothing was dragged since the press; the flag is
            // reset in every case.
            if (!m_bMouseMoved)
            {
                MouseButton(e);
            }
            m_bMouseMoved = false;
        }

        /// <summary>
        ///     Event : Move mouse wheel
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // A positive Delta steps forward unless the scroll direction is inverted, and a
            // negative Delta steps back. The InputOff/InputOn pair that follows starts a timer
            // lock, so further wheel notches are ignored until the next tick.
            if (!bDisableInput && (m_oListImage!=null)) {
                if (((e.Delta < 0) && m_oOptions.m_bInverserDefil) || ((e.Delta > 0) && !m_oOptions.m_bInverserDefil))
                {
                    afficherPasSuivant(Control.IsKeyLocked(Keys.CapsLock) || (Control.ModifierKeys == Keys.Shift));
                }
                else
                {
                    afficherPasPrecedent();
                }
                InputOff();
                InputOn();
            }
        }

        /// <summary>
        ///     Event : Mouse down
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button records a press point and clears the drag flag.
            if (e.Button == MouseButtons.Left)
            {
                m_iMouseY = e.Y;
                m_iMouseX = e.X;
                m_bMouseMoved = false;
            }
        }

        /// <summary>
        ///     Click on mouse buttons
        /// </summary>
        /// <param name="e"></param>
        private void MouseButton(MouseEventArgs e)
        {
            // Click actions apply only while input is unlocked. The right button returns so the
            // context menu can open, the left button steps forward, the middle button runs the
            // action chosen in the options, and the two extra buttons step back or forward,
            // swapped when scrolling is inverted.
            if (!bDisableInput)
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Context menu
                    return;
                }
                if (e.Button == MouseButtons.Left)
                {
                    if (m_oListImage != null)
                    {
                        afficherPasSuivant(Control.IsKeyLocked(Keys.CapsLock) || (Control.ModifierKeys == Keys.Shift));
                    }
                    return;
                }
                if (e.Button == MouseButtons.Middle)
                {
                    switch (m_oOptions.m_eBoutonMilieu)
                    {
                        case CUtil.teActionBouton.eFICHIER:
                            OuvrirFichier();
                            break;
                        case CUtil.teActionBouton.ePLEINECRAN:
                            ModePleinEcran();
                            break;
                        case CUtil.teActionBouton.eOPTION:
                            AfficherOptions();
                            break;
                        default:
                            break;
                    }
                    return;
                }
                if (e.Button == MouseButtons.XButton1)
                {
                    if (m_oListImage != null)
                    {
                        if (!m_oOptions.m_bInverserDefil)
                        {
                            afficherPasPrecedent();
                        }
                        else
                        {
                            afficherPasSuivant(Control.IsKeyLocked(Keys.CapsLock) || (Control.ModifierKeys == Keys.Shift));
                        }
                    }
                    return;
                }
                if (e.Button == MouseButtons.XButton2)
                {
                    if (m_oListImage != null)
                    {
                        if (!m_oOptions.m_bInverserDefil)
                        {
                            afficherPasSuivant(Control.IsKeyLocked(Keys.CapsLock) || (Control.ModifierKeys == Keys.Shift));
                        }
                        else
                        {
                            afficherPasPrecedent();
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        ///     Event : Move mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // In simple mode a left drag moves the window. The first move with the button held
            // records the window and screen positions, and later moves offset the window by the
            // pointer's screen movement. Screen coordinates are used because the window moves
            // under the pointer.
            if (m_oOptions.m_bModeSimple)
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (bMouseDown)
                    {
                        // Track how much the mouse has moved.
                        Point ptCurrent = Control.MousePosition;
                        Point ptNewLocation = ptLocation;
                        ptNewLocation.X += (ptCurrent.X - ptMousePosition.X);
                        ptNewLocation.Y += (ptCurrent.Y - ptMousePosition.Y);
                        Location = ptNewLocation;
                        m_bMouseMoved = true;
                    }
                    else
                    {
                        // Save starting values.
                        ptLocation = Location;
                        ptMousePosition = Control.MousePosition;
                        bMouseDown = true;
                    }
                }
                else
                {
                    bMouseDown = false;
                }
                return;
            }

            // Outside simple mode a left drag pans the picture along any axis where it is larger
            // than the panel. Top is kept between panel height − picture height and 0, so with an
            // 800-pixel panel and a 2000-pixel picture it stays within -1200..0.
            if (e.Button == MouseButtons.Left)
            {
                bool bRefresh = false;
                if (ImageBD.Height > pnlImage.Height)
                {
                    // The delta is measured from the press point in ImageBD's own coordinates;
                    // because the control moves with the drag, the pointer's position on it comes
                    // back toward the press point and the delta shrinks.
                    int lDeltaY = e.Y - m_iMouseY;
                    if (ImageBD.Top + lDeltaY > 0)
                    {
                        ImageBD.Top = 0;
                    }
                    else if (ImageBD.Top + lDeltaY > pnlImage.Height - ImageBD.Height)
                    {
                        ImageBD.Top += lDeltaY;
                    }
                    else
                    {
                        ImageBD.Top = pnlImage.Height - ImageBD.Height;
                    }
                    bRefresh = true;
                }
                if (ImageBD.Width > pnlImage.Width)
                {
                    int lDeltaX = e.X - m_iMouseX;
                    if (ImageBD.Left + lDeltaX > 0)
                    {
                        ImageBD.Left = 0;
                    }
                    else if (ImageBD.Left + lDeltaX > pnlImage.Width - ImageBD.Width)
                    {
                        ImageBD.Left += lDeltaX;
                    }
                    else
                    {
                        ImageBD.Left = pnlImage.Width - ImageBD.Width;
                    }
                    bRefresh = true;
                }
                if (bRefresh)
                {
                    afficherInfos();
                    ImageBD.Refresh();
                }
                // Any left-button move marks a drag, even when nothing could be panned, so the
                // release does not also step forward.
                m_bMouseMoved = true;
            }
        }

        /// <summary>
        /// Window drag used for the panel and the form in every mode, with the same
        /// start-then-offset logic as the simple-mode branch of OnMouseMove.
        /// </summary>
        private void frmLireBD_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (bMouseDown)
                {
                    // Track how much the mouse has moved.
                    Point ptCurrent = Control.MousePosition;
                    Point ptNewLocation = ptLocation;
                    ptNewLocation.X += (ptCurrent.X - ptMousePosition.X);
                    ptNewLocation.Y += (ptCurrent.Y - ptMousePosition.Y);
                    Location = ptNewLocation;
                    m_bMouseMoved = true;
                }
                else
                {
                    // Save starting values.
                    ptLocation = Location;
                    ptMousePosition = Control.MousePosition;
                    bMouseDown = true;
                }
            }
            else
            {
                bMouseDown = false;
            }
        }

        /// <summary>
        ///     Event for displaying the "Open" dialog
        /// </summary>
        private void OuvrirFichier()
        {
            // Opens the file through the custom dialog while input is locked, showing the cursor
            // in fullscreen for the time the dialog is open. The chosen file is loaded and added
            // to the recent list, and focus returns to the form.
            InputOff();
            try
            {
                bool bCursor = (m_bPleinEcran && !m_oOptions.m_bCurseurPE);

                if (bCursor)
                {
                    Cursor.Show();
                }
                FileDlgImgExLib.DlgOpenFileImageEx lDlgOpenImageEx = new FileDlgImgExLib.DlgOpenFileImageEx();
                lDlgOpenImageEx.FileDlgFileName = "";
                lDlgOpenImageEx.BringToFront();
                if (lDlgOpenImageEx.ShowDialog() == DialogResult.OK)
                {
                    // The directory is everything before the last separator of the returned path:
                    // "D:\BD\t1.cbz" gives "D:\BD".
                    m_sRepertoire = lDlgOpenImageEx.FileDlgFileName.Substring(0, lDlgOpenImageEx.FileDlgFileName.LastIndexOf(Path.DirectorySeparatorChar));
                    if (m_sRepertoire.Length > 0)
                    {
                        chargerFichier(lDlgOpenImageEx.FileDlgFileName, -1, true);
                    }
                }
                Focus();
                if (bCursor)
                {
                    Cursor.Hide();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problème de lecture du fichier :" + "\n" + ex.Message,
                                  "Exception - OuvrirFichier",
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
            }
            InputOn();
        }
        
        /// <summary>
        /// Moves the path to the front without duplicates and saves the list at once: [a, b, c]
        /// with b added becomes [b, a, c]. There is no size limit here.
        /// </summary>
        private void addRecent(string pFilename_E)
        {
            if (m_oOptions.m_sRecent.Contains(pFilename_E))
            {
                m_oOptions.m_sRecent.Remove(pFilename_E);
            }
            m_oOptions.m_sRecent.Insert(0, pFilename_E);
            m_oOptions.SaveRecentListe();
        }

        /// <summary>
        /// Does not clear the lock itself; it starts timer1, and the lock ends at its first tick,
        /// 100 ms later with the default Interval left by the designer.
        /// </summary>
        private void InputOn()
        {
            timer1.Start();
        }

        /// <summary>
        /// Stopping the timer keeps a tick that was already scheduled from lifting the new lock
        /// early.
        /// </summary>
        private void InputOff()
        {
            bDisableInput = true;
            timer1.Stop();
        }

        /// <summary>
        /// One-shot: the first tick lifts the lock and stops the timer.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            bDisableInput = false;
            timer1.Stop();
        }

        /// <summary>
        /// Loads at the list's default page without touching the recent list.
        /// </summary>
        private void chargerFichier(string pFile_E)
        { 
            chargerFichier(pFile_E, -1, false);
        }
        /// <summary>
        ///     Load the image(s) of a file, an archive or a folder
        /// </summary>
        /// <param name="pFile_E">String : The filename to open</param>
        private void chargerFichier(string pFile_E, int pIndex_E, bool pMem_E)
        {
            // Ignores an empty path and paths that exist neither as a file nor as a directory.
            // With pMem_E the path goes to the front of the recent list before loading.
            if (pFile_E != "")
            {

                
                if (File.Exists(pFile_E) || System.IO.Directory.Exists(pFile_E))
                {
                    if (pMem_E)
                    {
                        addRecent(pFile_E);
                    }
                    try
                    {
                        // The previous list and both go-to dialogs are released first, so a load
                        // that fails leaves no list open.
                        if (m_oListImage != null)
                        {
                            m_oListImage.Close();
                            m_oListImage = null;
                        }
                        if (m_oGotoForm != null)
                        {
                            m_oGotoForm.Clear();
                            m_oGotoForm = null;
                        }

                        m_oGotoForm2 = null;

                        // For "D:\BD\Serie" this gives "D:\BD", the part before the last
                        // separator.
                        m_sRepertoire = pFile_E.Substring(0, pFile_E.LastIndexOf(Path.DirectorySeparatorChar));

                        DirectoryInfo lDirInfo = new DirectoryInfo(pFile_E);
                        // For a directory, the first file that CUtil.FileIsCompatible accepts, in
                        // the order given by StringLogicalComparer, is loaded through a recursive
                        // call.
                        if (lDirInfo.Exists)
                        {
                            // Répertoire > 1er fichier
                            FileInfo[] lFiles = lDirInfo.GetFiles();
                            Array.Sort(lFiles, StringLogicalComparer.Default);

                            foreach (FileInfo lFI in lFiles)
                            {
                                if (ArchiveImageLib.CUtil.FileIsCompatible(lFI.Name))
                                {
                                    chargerFichier(pFile_E + Path.DirectorySeparatorChar + lFI.Name);
                                    break;
                                }
                            }
                        }
                        else if (ArchiveImageLib.CUtil.FileIsImage(pFile_E))
                        {
                            // The type checks run in order: a single image opens a CDirFile, a PDF
                            // opens a CPdfFile with the high-resolution option, and other archives
                            // open a CZipFile. The PDF test comes before the general archive test,
                            // and a list with no pages is dropped.
                            CListFile lImg = new CDirFile(pFile_E);

                            if (lImg.Count > 0)
                            {
                                m_oListImage = lImg;
                            }
                        }
                        else if (ArchiveImageLib.CUtil.FileIsArchivePdf(pFile_E))
                        {
                            CPdfFile lImg = new CPdfFile(pFile_E);
                            lImg.setHDQuality = m_oOptions.m_bDpiPlus;
                            if (lImg.Count > 0)
                            {
                                m_oListImage = lImg;
                            }
                        }
                        else if (ArchiveImageLib.CUtil.FileIsArchive(pFile_E))
                        {
                            CListFile lImg = new CZipFile(pFile_E);
                            if (lImg.Count > 0)
                            {
                                m_oListImage = lImg;
                            }
                        }

                        if (m_oListImage != null)
                        {
                            // FreeImage is used only when it is available and also enabled in the
                            // options.
                            m_oListImage.UseFreeImage = ArchiveImageLib.CUtil.FreeImageAvailable && m_oOptions.m_bFreeImage;
                            // An index below the page count is applied when it is not negative,
                            // while -1 keeps the list's own starting page. An index equal to or
                            // above the count shows nothing.
                            if (pIndex_E < m_oListImage.Count)
                            {
                                if (pIndex_E >= 0)
                                {
                                    m_oListImage.Index = pIndex_E;
                                }
                                afficherImage(m_oListImage.ImageCourante());
                            }
                            // The context-menu combo is refilled with the numbers 1 to Count so a
                            // page can be picked by number.
                            gotoCmbToolStripMenuItem.Items.Clear();
                            for (int i = 0; i < m_oListImage.Count; i++)
                            {
                                gotoCmbToolStripMenuItem.Items.Add(i + 1);
                            }
                        }
                        else if (System.IO.Directory.Exists(pFile_E) && (System.IO.Directory.GetDirectories(pFile_E).Length > 0))
                        {
                            // A directory without a usable file is searched through its
                            // subdirectories in sorted order, stopping at the first one that
                            // yields a list.
                            string[] lDirs = System.IO.Directory.GetDirectories(pFile_E);
                            Array.Sort(lDirs, StringLogicalComparer.Default);
                            foreach (string lDir in lDirs)
                            {
                                chargerFichier(lDir);
                                if (m_oListImage != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Problème de lecture du fichier " + pFile_E + Environment.NewLine
                                      + ex.Message,
                                        "Exception - chargerFichier",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                    
                }
            }
        }

        /// <summary>
        ///     Call when drop file on form
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped path is loaded. Calling addRecent again after chargerFichier
            // has already added it keeps a single entry at the front, because addRecent removes an
            // existing entry before inserting.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] Files = (string[])e.Data.GetData(DataFormats.FileDrop);
                chargerFichier(Files[0], -1, true);
                addRecent(Files[0]);
            }
        }

        /// <summary>
        ///     Call when entered drop area
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // Every drag is accepted; whether the dropped data holds files is checked only in
            // OnDragDrop.
            e.Effect = DragDropEffects.All;
        }

        #region MenuContextuel
        /// <summary>
        ///     Event : Menu ouvrir
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ouvrirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The designer also wires the Recent parent item's Click to this handler, so clicking
            // that item itself opens the file dialog.
            OuvrirFichier();
        }

        /// <summary>
        ///     Event : Menu Options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AfficherOptions();
        }

        /// <summary>
        ///     Event : Menu Quitter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quitterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAndExit();
        }

        /// <summary>
        ///     Event : Menu Plein Ecran
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PleinEcranToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ModePleinEcran();
        }
        #endregion

        /// <summary>
        ///     Event : Context Menu Show
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuContextuel_Opening(object sender, CancelEventArgs e)
        {
            // In fullscreen with a hidden cursor, the cursor is shown while the menu is open and
            // hidden again when it closes, keeping the display counter balanced.
            if (m_bPleinEcran && !m_oOptions.m_bCurseurPE)
            {
                Cursor.Show();
            }
        }

        /// <summary>
        ///     Event : Context Menu Hide
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuContextuel_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (m_bPleinEcran && !m_oOptions.m_bCurseurPE)
            {
                Cursor.Hide();
            }
        }

        private void MarquerStripMenuItem_Click(object sender, EventArgs e)
        {
            // Bookmarks the current page and saves the bookmark text immediately.
            MarquerImageCourante();
        }

        private void repriseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Input is locked and the cursor shown while the bookmark dialog is open. The dialog
            // is built from the bookmark text, and in fullscreen it is made topmost.
            InputOff();

            if (m_bPleinEcran && !m_oOptions.m_bCurseurPE)
            {
                Cursor.Show();
            }

            frmBookmark lFormBookmark = new frmBookmark(m_oOptions.m_sReprise);
            if (m_bPleinEcran)
            {
                lFormBookmark.TopMost = true;
            }
            if (lFormBookmark.ShowDialog() == DialogResult.OK)
            {
                // On OK, the chosen file opens at the chosen index and goes to the front of the
                // recent list.
                chargerFichier(lFormBookmark.GetFileName, lFormBookmark.GetFileIndex, true);
            }
            lFormBookmark.Close();

            if (m_bPleinEcran && !m_oOptions.m_bCurseurPE)
            {
                Cursor.Hide();
            }
            InputOn();
        }

        private void gotoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AfficherGoto();
        }

        /// <summary>
        /// Picking a page number closes the menu and shows that page: "12" gives index 11. Text
        /// that does not parse leaves 0, which fails the range test. Any exception, for instance
        /// from reading Count while no list is loaded, empties the box and closes the menu.
        /// </summary>
        private void gotoCmbToolStripMenuItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                MenuContextuel.Close();
                int lToInt;
                int.TryParse(gotoCmbToolStripMenuItem.Text, out lToInt);

                if (lToInt >= 1 && lToInt <= m_oListImage.Count)
                {
                    m_oListImage.Index = lToInt - 1;
                    afficherImage(m_oListImage.ImageCourante());
                }

            }
            catch
            {
                gotoCmbToolStripMenuItem.Text = "";
                MenuContextuel.Close();
            }
            
        }

        /// <summary>
        /// Enter in the combo applies a typed page number with the same parsing and range test as a
        /// selection.
        /// </summary>
        private void gotoCmbToolStripMenuItem_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    MenuContextuel.Close();
                    int lToInt;
                    int.TryParse(gotoCmbToolStripMenuItem.Text, out lToInt);

                    if (lToInt >= 1 && lToInt <= m_oListImage.Count) {
                        m_oListImage.Index = lToInt - 1;
                        afficherImage(m_oListImage.ImageCourante()); }

                }
            }
            catch
            {
                gotoCmbToolStripMenuItem.Text = "";
                MenuContextuel.Close();
            }
            
        }

        /// <summary>
        /// Recent entries carry their path as their text, so the clicked item's text is loaded
        /// directly, without changing the recent list order.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chargerFichier(((ToolStripMenuItem)sender).Text);
        }

        /// <summary>
        /// When resuming is enabled and a list is open, the current position is written in the same
        /// "path#index" or "path" form that the constructor parses, then saved.
        /// </summary>
        private void frmLireBD_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_oOptions.m_bLastImage)
            {
                if (m_oListImage != null)
                {
                    if (ArchiveImageLib.CUtil.FileIsArchive(m_oListImage.FullName))
                    {
                        m_oOptions.m_sLastImage = m_oListImage.FullName + "#" + m_oListImage.Index;
                    }
                    else
                    {
                        m_oOptions.m_sLastImage = m_oListImage.FullName;
                    }
                    m_oOptions.SaveReprise();
                }
            }
        }

        private void lblBottom_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Returns a copy of the image with its alpha multiplied by imgOpac through Matrix33; 0.5
        /// gives half opacity. The graphics and attributes objects are disposed before returning.
        /// </summary>
        public Image SetImgOpacity(Image imgPic, float imgOpac)
        {
            Bitmap bmpPic = new Bitmap(imgPic.Width, imgPic.Height);
            Graphics grfxPic = Graphics.FromImage(bmpPic);
            ColorMatrix cmxPic = new ColorMatrix();
            ImageAttributes iaPic = new ImageAttributes();
            cmxPic.Matrix33 = imgOpac;
            iaPic.SetColorMatrix(cmxPic, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            grfxPic.DrawImage(imgPic, new Rectangle(0, 0, bmpPic.Width, bmpPic.Height), 0, 0, imgPic.Width, imgPic.Height, GraphicsUnit.Pixel, iaPic);
            grfxPic.Dispose();
            iaPic.Dispose();
            return bmpPic;
        }

        /// <summary>
        /// Paints a translucent red rectangle (alpha 50 of 255) the size of the repainted area,
        /// shifted 20 pixels right and 20 pixels up, over the form's own surface.
        /// </summary>
        private void frmLireBD_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush brushRed = new SolidBrush(Color.FromArgb(50, 250, 0, 0));
            e.Graphics.FillRectangle(brushRed, e.ClipRectangle.X + 20, e.ClipRectangle.Y - 20, e.ClipRectangle.Width, e.ClipRectangle.Height);
            brushRed.Dispose();
        }
    }
}
