/*
 * Drives DlgOpenFileImageEx through its own controls while it is shown modally. Books.Answer runs
 * a callback on the dialog's thread once the dialog is visible; that callback switches filters,
 * selects items to read the preview text and then clicks OK or closes. It stores what it read in
 * the test's local variables, which are asserted only after ShowDialog has returned.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FileDlgImgExLib;
using Xunit;

namespace Tests
{
   public class FileDlgImgExLibTests
   {
      /// <summary>
      /// Setting the filter index is expected to refill the single ListBox before the items are
      /// read. The assertions below fix the indexes: 0 compatible files, 1 pictures, 2 archives and
      /// 3 all files.
      /// </summary>
      static string[] Items(Form pDlg, int pFilter)
      {
         pDlg.Controls.OfType<ComboBox>().Single().SelectedIndex = pFilter;
         return pDlg.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
      }

      /// <summary>
      /// The item is selected by its text, and the preview is read back from the only Label in the
      /// only GroupBox.
      /// </summary>
      static string Preview(Form pDlg, string pItem)
      {
         ListBox lList = pDlg.Controls.OfType<ListBox>().Single();
         lList.SelectedIndex = lList.Items.IndexOf(pItem);
         return pDlg.Controls.OfType<GroupBox>().Single().Controls.OfType<Label>().Single().Text;
      }

      [Fact]
      public void DialogFiltersPreviewsAndReturnsTheChosenFile()
      {
         string lDir = Books.NewFolder();
         Directory.CreateDirectory(Path.Combine(lDir, "sub"));
         string lCbz = Books.Zip(Path.Combine(lDir, "b.cbz"), null, "p1.png", "p2.png");
         string lPicture = Books.Picture(lDir, "a.png", Color.Red);
         File.WriteAllText(Path.Combine(lDir, "notes.txt"), "x");
         string[] lCompatible = null, lImages = null, lArchives = null, lAll = null;
         string lText = null;
         DlgOpenFileImageEx lDlg = new DlgOpenFileImageEx();
         // Setting a file before ShowDialog makes the dialog list that file's folder, which the
         // assertions on the item lists depend on.
         lDlg.FileDlgFileName = lCbz;
         Books.Answer(f => f == lDlg, f =>
         {
            lText = Preview(f, "b.cbz");
            lImages = Items(f, 1);
            lArchives = Items(f, 2);
            lAll = Items(f, 3);
            // Filter 0 goes last so that a.png is in the list again for the Preview and OK that
            // follow; the archive filter leaves it out.
            lCompatible = Items(f, 0);
            Preview(f, "a.png");
            f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
         });
         Assert.Equal(DialogResult.OK, lDlg.ShowDialog());
         Assert.Equal(lPicture, lDlg.FileDlgFileName);
         // For an archive the preview gives the file size in bytes and the page count: two PNG
         // entries give "2 p".
         Assert.Equal(new FileInfo(lCbz).Length + " B - 2 p", lText);
         // Folders are listed in brackets before the files, with [..] first, and notes.txt shows
         // only under filter 3.
         Assert.Equal(new[] { "[..]", "[sub]", "a.png", "b.cbz" }, lCompatible);
         Assert.Equal(new[] { "[..]", "[sub]", "a.png" }, lImages);
         Assert.Equal(new[] { "[..]", "[sub]", "b.cbz" }, lArchives);
         Assert.Equal(new[] { "[..]", "[sub]", "a.png", "b.cbz", "notes.txt" }, lAll);
      }

      [Fact]
      public void AnUnreadablePictureShowsTheErrorText()
      {
         string lBad = Path.Combine(Books.NewFolder(), "bad.jpg");
         File.WriteAllText(lBad, "not a picture");
         string lText = null;
         DlgOpenFileImageEx lDlg = new DlgOpenFileImageEx();
         lDlg.FileDlgFileName = lBad;
         Books.Answer(f => f == lDlg, f =>
         {
            lText = Preview(f, "bad.jpg");
            // Closing without OK makes ShowDialog report Cancel.
            f.Close();
         });
         Assert.Equal(DialogResult.Cancel, lDlg.ShowDialog());
         Assert.StartsWith("*** Error reading image: ", lText);
      }
   }
}
