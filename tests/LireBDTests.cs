/*
 * Runs frmLireBD the way the program starts it, shown in the test process, and drives it through
 * reflection: its private key handlers, private menu fields and the bDisableInput flag that its
 * timer clears. Each test instance gets its own folder from Books.NewFolder and writes a
 * LireBD.ini there. COptions.m_sIniFile points both the form and any new COptions at that file, so
 * options written when a form closes can be read back. A modal dialog opened by a key or menu is
 * answered by a Books.Answer callback, which must be registered before the key or click that shows
 * the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArchiveImageLib;
using LireBD;
using Xunit;

namespace Tests
{
   public class LireBDTests
   {
      /// <summary>
      /// Binding flags for frmLireBD's private instance fields and handlers.
      /// </summary>
      const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
      /// <summary>
      /// xUnit creates a new test-class instance for each test, so every test gets a fresh folder.
      /// </summary>
      readonly string m_sDir = Books.NewFolder();

      // LireBD.ini in the test's folder, with no scrolling animation unless pOptions says otherwise.
      string Ini(params string[] pOptions)
      {
         string lIni = Path.Combine(m_sDir, "LireBD.ini");
         // The file is rewritten on each call, so a test calls Ini once and reuses the path when
         // it restarts the form to read saved options.
         File.WriteAllLines(lIni, new[] { "[Options]", "VitesseDef=0" }.Concat(pOptions));
         return lIni;
      }

      // The main form as Program.Main creates it, shown, with LireBD.ini at pIni.
      static frmLireBD Start(string pIni, params string[] pArgs)
      {
         // Must be set before the constructor, which reads the options.
         COptions.m_sIniFile = pIni;
         // CLanguageInit, which the form calls, may run once a process.
         ((IDictionary)typeof(CLanguage).GetField("m_dLabel", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
         frmLireBD lForm = new frmLireBD(pArgs);
         lForm.Show();
         // Waits until the loading done at start is over, so callers see the first page.
         Idle(lForm);
         return lForm;
      }

      static T Get<T>(frmLireBD pForm, string pField)
      {
         // The cast must match the field's type; a wrong field name leaves GetField returning null
         // and the call throws.
         return (T)typeof(frmLireBD).GetField(pField, Private).GetValue(pForm);
      }

      // Waits until the form takes input again (its timer ends each InputOff).
      static void Idle(frmLireBD pForm)
      {
         // Gives up silently after 100 rounds of 20 ms, about two seconds; DoEvents lets the
         // form's timer tick on this thread.
         for (int i = 0; i < 100 && Get<bool>(pForm, "bDisableInput"); i++)
         {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
         }
         // One last DoEvents runs messages that are still queued even when input was never
         // disabled.
         Application.DoEvents();
      }

      static void Key(frmLireBD pForm, Keys pKey)
      {
         Idle(pForm);
         // The form itself is passed as sender. The Idle before keeps the key from being dropped
         // while input is off, and the Idle after lets its effect finish before the asserts.
         typeof(frmLireBD).GetMethod("OnKeyUp", Private, null, new[] { typeof(object), typeof(KeyEventArgs) }, null).Invoke(pForm, new object[] { pForm, new KeyEventArgs(pKey) });
         Idle(pForm);
      }

      static void Press(frmLireBD pForm, Keys pKey)
      {
         // The Keys value is cast to a character, so Enter arrives as 13 and Escape as 27; no Idle
         // is run here.
         typeof(frmLireBD).GetMethod("OnKeyPress", Private, null, new[] { typeof(object), typeof(KeyPressEventArgs) }, null).Invoke(pForm, new object[] { pForm, new KeyPressEventArgs((char)pKey) });
      }

      static void Menu(frmLireBD pForm, string pItem)
      {
         Idle(pForm);
         // PerformClick runs the handler on this thread, and any modal dialog it opens blocks here
         // until an Answer callback closes that dialog.
         Get<ToolStripMenuItem>(pForm, pItem).PerformClick();
         Idle(pForm);
      }

      static CListFile Book(frmLireBD pForm)
      {
         return Get<CListFile>(pForm, "m_oListImage");
      }

      static T Find<T>(Form pForm, string pName) where T : Control
      {
         // Searches nested controls as well, and Single needs exactly one match.
         return (T)pForm.Controls.Find(pName, true).Single();
      }

      string Cbz(string pName, int pPages)
      {
         // Entries are named p1.png up to pN.png.
         return Books.Zip(Path.Combine(m_sDir, pName), null, Enumerable.Range(1, pPages).Select(i => "p" + i + ".png").ToArray());
      }

      [Fact]
      public void EachKindOfBookOpensFromTheCommandLine()
      {
         string lPics = Directory.CreateDirectory(Path.Combine(m_sDir, "pics")).FullName;
         foreach (string lName in new[] { "p1.png", "p2.png", "p3.png" })
            Books.Picture(lPics, lName, Color.Red);
         string lRar = Books.Rar(Path.Combine(m_sDir, "book.cbr"),
            new KeyValuePair<string, byte[]>("r1.png", Books.Png(Color.Red)), new KeyValuePair<string, byte[]>("r2.png", Books.Png(Color.Blue)));
         // A folder of series: the first in natural order.
         for (int i = 2; i <= 10; i++)
            Books.Picture(Directory.CreateDirectory(Path.Combine(m_sDir, "series", "s" + i)).FullName, "a.png", Color.Red);
         string lIni = Ini();
         // Makes the relative pics path in the first case resolve against the test folder.
         Directory.SetCurrentDirectory(m_sDir);
         // Each case holds the argument, the expected start of the title (book name, then page
         // name) and the index label. A picture opens at its own place in its folder (2/3), a
         // folder opens at its first picture, and a PDF page has no name, so the title stops after
         // the separator. Folders s2 to s10 are compared by number, so s2 comes before s10 even
         // though a plain text comparison puts s10 first.
         var lCases = new[]
         {
            Tuple.Create(Path.Combine("pics", "p2.png"), "pics  :  p2.png", "2/3"),
            Tuple.Create(Cbz("book.cbz", 2), "book  :  p1.png", "1/2"),
            Tuple.Create(lRar, "book  :  r1.png", "1/2"),
            Tuple.Create(Books.Pdf(Path.Combine(m_sDir, "book.pdf"), new Size(100, 150), new Size(100, 150), new Size(100, 150)), "book  :  ", "1/3"),
            Tuple.Create(lPics, "pics  :  p1.png", "1/3"),
            Tuple.Create(Path.Combine(m_sDir, "series"), "s2  :  a.png", "1/1"),
         };
         foreach (var lCase in lCases)
         {
            frmLireBD lForm = Start(lIni, lCase.Item1);
            Assert.StartsWith(lCase.Item2, lForm.Text);
            Assert.Equal(lCase.Item3, Get<Label>(lForm, "lblIndex").Text);
            // Each form is closed before the next Start points at the same ini.
            lForm.Close();
         }
      }

      [Fact]
      public void ReadingKeysTurnPagesAndStepThroughATallPage()
      {
         string lPics = Directory.CreateDirectory(Path.Combine(m_sDir, "tall")).FullName;
         for (int i = 1; i <= 12; i++)
            Books.Picture(lPics, "p" + i + ".png", Color.Green, 100, 3000);
         frmLireBD lForm = Start(Ini(), Path.Combine(lPics, "p1.png"));
         PictureBox lImage = Get<PictureBox>(lForm, "ImageBD");
         // The expected Index after each key. Right and Left stop at 0 and 11. PageDown moves ten
         // pages but stops at the end: 0 to 10, then 11. PageUp comes back the same way: 11 to 1,
         // then 0.
         var lSteps = new[]
         {
            Tuple.Create(Keys.Right, 1), Tuple.Create(Keys.Left, 0), Tuple.Create(Keys.End, 11), Tuple.Create(Keys.Right, 11),
            Tuple.Create(Keys.Home, 0), Tuple.Create(Keys.Left, 0), Tuple.Create(Keys.PageDown, 10), Tuple.Create(Keys.PageDown, 11),
            Tuple.Create(Keys.PageUp, 1), Tuple.Create(Keys.PageUp, 0),
         };
         foreach (var lStep in lSteps)
         {
            Key(lForm, lStep.Item1);
            Assert.Equal(lStep.Item2, Book(lForm).Index);
         }
         // On a 3000-pixel page, Down scrolls the image up inside the panel without turning the
         // page, and Up scrolls it back to the top.
         Key(lForm, Keys.Down);
         Assert.True(lImage.Top < 0);
         Assert.Equal(0, Book(lForm).Index);
         Key(lForm, Keys.Up);
         Assert.Equal(0, lImage.Top);
         Assert.Equal(0, Book(lForm).Index);
         lForm.Close();
      }

      [Fact]
      public void ZoomAndAlignmentKeysResizeAndPlaceThePage()
      {
         frmLireBD lForm = Start(Ini(), Books.Picture(m_sDir, "a.png", Color.Blue, 200, 300));
         PictureBox lImage = Get<PictureBox>(lForm, "ImageBD");
         Panel lPanel = Get<Panel>(lForm, "pnlImage");
         // Add takes 200x300 to 220x330. Ctrl+Add then takes the width from 220 to 440, and
         // Subtract takes it from 440 to 420, a step of 20, a tenth of the 200-pixel original. The
         // title ends with the zoom mode.
         Key(lForm, Keys.Add);
         Assert.Equal(new Size(220, 330), lImage.Size);
         Assert.EndsWith("(factor)", lForm.Text);
         Key(lForm, Keys.Add | Keys.Control);
         Assert.Equal(440, lImage.Width);
         Key(lForm, Keys.Subtract);
         Assert.Equal(420, lImage.Width);
         // Multiply restores the page's own size and sets the mode back to none.
         Key(lForm, Keys.Multiply);
         Assert.Equal(new Size(200, 300), lImage.Size);
         Assert.EndsWith("(none)", lForm.Text);
         Key(lForm, Keys.D2 | Keys.Control);
         Assert.EndsWith("(auto)", lForm.Text);
         Key(lForm, Keys.NumPad1 | Keys.Control);
         Assert.EndsWith("(none)", lForm.Text);
         // With Ctrl, Left and Right put the page against one side of the panel and Down centres
         // it, with integer halving of the space left over.
         Key(lForm, Keys.Left | Keys.Control);
         Assert.Equal(0, lImage.Left);
         Key(lForm, Keys.Right | Keys.Control);
         Assert.Equal(lPanel.Width - 200, lImage.Left);
         Key(lForm, Keys.Down | Keys.Control);
         Assert.Equal((lPanel.Width - 200) / 2, lImage.Left);
         lForm.Close();
      }

      [Fact]
      public void EnterAndEscapeTurnFullScreenOnAndOff()
      {
         frmLireBD lForm = Start(Ini(), Books.Picture(m_sDir, "a.png", Color.Blue));
         // Press calls the key-press handler, not the key-up handler that Key uses.
         Press(lForm, Keys.Enter);
         Assert.Equal(FormBorderStyle.None, lForm.FormBorderStyle);
         Assert.True(lForm.TopMost);
         Assert.True(Get<ToolStripMenuItem>(lForm, "PleinEcranToolStripMenuItem").Checked);
         Press(lForm, Keys.Escape);
         Assert.Equal(FormBorderStyle.Sizable, lForm.FormBorderStyle);
         Assert.False(lForm.TopMost);
         // Escape leaves full screen without closing the form.
         Assert.True(lForm.Visible);
         lForm.Close();
      }

      [Fact]
      public void OptionsDialogShowsTheOptionsAndSavesThemToLireBDIni()
      {
         // The ini values 7 and 0 must show in the dialog, while zoom, not set in the ini, shows
         // "auto".
         string lIni = Ini("SautImages=7", "Centrage=0");
         frmLireBD lForm = Start(lIni, Cbz("book.cbz", 2));
         int lShownJump = 0, lShownAlignment = -1;
         string lShownZoom = null;
         Books.Answer(f => f is frmOptions, f =>
         {
            lShownJump = (int)Find<NumericUpDown>(f, "numSautPage").Value;
            lShownAlignment = Find<ComboBox>(f, "cboAlignement").SelectedIndex;
            lShownZoom = Find<ComboBox>(f, "cboZoom").Text;
            Find<NumericUpDown>(f, "numSautPage").Value = 3;
            Find<ComboBox>(f, "cboAlignement").SelectedIndex = 2;
            Find<CheckBox>(f, "chkIndex").Checked = false;
            Find<Button>(f, "btnCouleur").BackColor = Color.Navy;
            // With chkSave checked, OK also writes the new options to the ini, which a new
            // COptions reads back after the form closes.
            Find<CheckBox>(f, "chkSave").Checked = true;
            Find<Button>(f, "btnOK").PerformClick();
         });
         Menu(lForm, "optionsToolStripMenuItem");
         Assert.Equal(7, lShownJump);
         Assert.Equal(0, lShownAlignment);
         Assert.Equal("auto", lShownZoom);
         Assert.False(Get<Label>(lForm, "lblIndex").Visible);
         Assert.Equal(Color.Navy.ToArgb(), Get<Panel>(lForm, "pnlImage").BackColor.ToArgb());
         lForm.Close();

         COptions lSaved = new COptions();
         Assert.Equal(3, lSaved.m_iSautImages);
         Assert.Equal(2, lSaved.m_iCentrage);
         Assert.False(lSaved.m_bVoirIndex);
         Assert.Equal(Color.Navy.ToArgb(), lSaved.m_oColor.ToArgb());
      }

      [Fact]
      public void CancelledOptionsChangeNothing()
      {
         string lIni = Ini();
         frmLireBD lForm = Start(lIni, Cbz("book.cbz", 2));
         Books.Answer(f => f is frmOptions, f =>
         {
            // Even with chkSave checked, the cancel button must neither apply nor save anything.
            Find<CheckBox>(f, "chkSave").Checked = true;
            Find<CheckBox>(f, "chkIndex").Checked = false;
            Find<Button>(f, "btnAnnuler").PerformClick();
         });
         Menu(lForm, "optionsToolStripMenuItem");
         Assert.True(Get<Label>(lForm, "lblIndex").Visible);
         lForm.Close();
         Assert.True(new COptions().m_bVoirIndex);
      }

      [Fact]
      public void MarkedPagesReopenFromTheBookmarks()
      {
         string lIni = Ini();
         string lCbz = Cbz("book.cbz", 3);
         string lPicture = Books.Picture(Directory.CreateDirectory(Path.Combine(m_sDir, "pics")).FullName, "a.png", Color.Red);
         frmLireBD lForm = Start(lIni, lCbz);
         // The marked page is the second one, so its bookmark is the book path followed by #1. A
         // bookmarked picture carries no page suffix, and bookmarks are listed in the order they
         // were marked.
         Key(lForm, Keys.Right);
         Menu(lForm, "MarquerStripMenuItem");
         lForm.Close();

         lForm = Start(lIni, lPicture);
         Menu(lForm, "MarquerStripMenuItem");
         string[] lLines = null;
         Books.Answer(f => f is frmBookmark, f =>
         {
            ListBox lList = Find<ListBox>(f, "lstBookmark");
            lLines = lList.Items.Cast<string>().ToArray();
            lList.SelectedIndex = 0;
            Find<Button>(f, "btnOK").PerformClick();
         });
         // Choosing the first bookmark reopens the CBZ at the marked page.
         Menu(lForm, "repriseToolStripMenuItem");
         Assert.Equal(new[] { lCbz + "#1", lPicture }, lLines);
         Assert.Equal(lCbz, Book(lForm).FullName);
         Assert.Equal(1, Book(lForm).Index);

         Books.Answer(f => f is frmBookmark, f =>
         {
            Find<ListBox>(f, "lstBookmark").SelectedIndex = 1;
            Find<Button>(f, "btnOK").PerformClick();
         });
         Menu(lForm, "repriseToolStripMenuItem");
         Assert.Equal(lPicture, Book(lForm).FullName);
         lForm.Close();
      }

      [Fact]
      public void AutomaticResumeReopensTheLastPageAtStart()
      {
         // With RepriseAuto on, closing records the book and page as path#index, and a start with
         // no argument reopens that page.
         string lIni = Ini("RepriseAuto=True");
         string lCbz = Cbz("book.cbz", 4);
         frmLireBD lForm = Start(lIni, lCbz);
         Key(lForm, Keys.Right);
         Key(lForm, Keys.Right);
         lForm.Close();
         Assert.Equal(lCbz + "#2", new COptions().m_sLastImage);

         lForm = Start(lIni);
         Assert.Equal(lCbz, Book(lForm).FullName);
         Assert.Equal(2, Book(lForm).Index);
         lForm.Close();
      }

      [Fact]
      public void RecentBooksAreListedNewestFirstAndReopen()
      {
         string lIni = Ini();
         string lFirst = Cbz("first.cbz", 2), lSecond = Cbz("second.cbz", 2);
         // Reopening first.cbz moves it back to the top of the recent list without adding a second
         // entry.
         Start(lIni, lFirst).Close();
         Start(lIni, lSecond).Close();
         Start(lIni, lFirst).Close();
         Assert.Equal(new[] { lFirst, lSecond }, new COptions().m_sRecent);

         frmLireBD lForm = Start(lIni);
         ToolStripMenuItem lRecent = Get<ToolStripMenuItem>(lForm, "RecentStripMenuItem");
         Assert.Equal(new[] { lFirst, lSecond }, lRecent.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
         // The menu items follow m_sRecent, so item 1 is second.cbz.
         lRecent.DropDownItems[1].PerformClick();
         Assert.Equal(lSecond, Book(lForm).FullName);
         lForm.Close();
      }

      [Fact]
      public void GoToDialogsMoveToTheChosenPage()
      {
         frmLireBD lForm = Start(Ini(), Cbz("book.cbz", 4));
         Books.Answer(f => f is frmGoTo, f =>
         {
            ListView lPages = Find<ListView>(f, "lvwPages");
            Assert.Equal(4, lPages.Items.Count);
            lPages.Items[2].Selected = true;
            Find<Button>(f, "btnOK").PerformClick();
         });
         // G opens a list with one row per page, and the selected row becomes the page.
         Key(lForm, Keys.G);
         Assert.Equal(2, Book(lForm).Index);

         Books.Answer(f => f is frmGoTo2, f =>
         {
            Find<TrackBar>(f, "trkPage").Value = 3;
            Find<Button>(f, "btnOK").PerformClick();
         });
         // H opens a slider dialog whose value is the page index.
         Key(lForm, Keys.H);
         Assert.Equal(3, Book(lForm).Index);

         // The same dialog is shown again; the VisibleChanged handler added by Books.Answer lets
         // it be answered a second time.
         Books.Answer(f => f is frmGoTo2, f =>
         {
            Find<TrackBar>(f, "trkPage").Value = 0;
            Find<Button>(f, "btnAnnuler").PerformClick();
         });
         Key(lForm, Keys.H);
         Assert.Equal(3, Book(lForm).Index);

         // Choosing an entry in the toolbar combo turns the page with no dialog.
         Get<ToolStripComboBox>(lForm, "gotoCmbToolStripMenuItem").SelectedIndex = 1;
         Assert.Equal(1, Book(lForm).Index);
         lForm.Close();
      }

      [Fact]
      public void NextVolumeIsOfferedAtTheEndOfABook()
      {
         string lFirst = Cbz("tome1.cbz", 2), lSecond = Cbz("tome2.cbz", 3);
         frmLireBD lForm = Start(Ini(), lFirst);
         // Right on the last page offers the next file in the folder by name. No keeps the current
         // book; Yes opens the next one at its first page and refills the page combo with its
         // three pages.
         Key(lForm, Keys.End);
         string lOffered = null;
         Books.Answer(f => f is frmNextVolume, f =>
         {
            lOffered = f.Controls.OfType<Label>().Single().Text;
            Find<Button>(f, "btnNon").PerformClick();
         });
         Key(lForm, Keys.Right);
         Assert.Equal("tome2.cbz ?", lOffered);
         Assert.Equal(lFirst, Book(lForm).FullName);

         Books.Answer(f => f is frmNextVolume, f => Find<Button>(f, "btnOui").PerformClick());
         Key(lForm, Keys.Right);
         Assert.Equal(lSecond, Book(lForm).FullName);
         Assert.Equal("1/3", Get<Label>(lForm, "lblIndex").Text);
         Assert.Equal(3, Get<ToolStripComboBox>(lForm, "gotoCmbToolStripMenuItem").Items.Count);
         lForm.Close();
      }

      [Fact]
      public void AutocropCutsThePageMargins()
      {
         string lFile = Path.Combine(m_sDir, "margins.png");
         using (Bitmap lPage = new Bitmap(200, 300))
         {
            using (Graphics lG = Graphics.FromImage(lPage))
            {
               lG.Clear(Color.White);
               // The 100x150 block at (20, 30) inside a white 200x300 page is exactly what
               // Autocrop must leave in the picture box.
               lG.FillRectangle(Brushes.Black, 20, 30, 100, 150);
            }
            lPage.Save(lFile, System.Drawing.Imaging.ImageFormat.Png);
         }
         frmLireBD lForm = Start(Ini("Autocrop=True"), lFile);
         Assert.Equal(new Size(100, 150), Get<PictureBox>(lForm, "ImageBD").Image.Size);
         lForm.Close();
      }
   }
}
