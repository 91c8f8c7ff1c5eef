/*
 * Tests ArchiveImageLib's reading of picture folders, zip, rar and PDF books, together with its
 * natural-order name comparer and file-type checks. Each book test creates its files on disk with
 * the Books helpers, opens them with a book class and checks its count, current name and index,
 * and the image it navigates to. Pictures are told apart by the colour of one pixel. Dialogs
 * raised while a book opens (password prompts, message boxes) are answered in advance through
 * Books before the constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArchiveImageLib;
using Xunit;

namespace Tests
{
   public class ArchiveImageLibTests
   {
      /// <summary>
      /// Reads pixel (1,1), so every picture compared this way must be at least 2×2.
      /// </summary>
      static int Argb(Image pImage)
      {
         return ((Bitmap)pImage).GetPixel(1, 1).ToArgb();
      }

      [Fact]
      public void NaturalOrderComparesNumbersAsNumbersAndIgnoresCase()
      {
         // Digit runs compare by value and letters ignore case. "Page2" and "page02b" share the
         // number 2, and the longer name sorts after, which gives cover, 1, 2, 02b, 10.
         string[] lNames = { "page10.jpg", "Page2.jpg", "page1.jpg", "page02b.jpg", "cover.jpg" };
         Array.Sort(lNames, StringLogicalComparer.Default);
         Assert.Equal(new[] { "cover.jpg", "page1.jpg", "Page2.jpg", "page02b.jpg", "page10.jpg" }, lNames);
         // Leading zeros and case are ignored, so the two names compare equal.
         Assert.Equal(0, StringLogicalComparer.Compare("PAGE7", "page07"));
         Assert.True(StringLogicalComparer.Compare("a", "ab") < 0);
      }

      [Fact]
      public void DirFileListsPicturesInNaturalOrderFromTheNamedOne()
      {
         string lRoot = Books.NewFolder();
         string lDir = Directory.CreateDirectory(Path.Combine(lRoot, "vol1")).FullName;
         Books.Picture(lDir, "p10.png", Color.Blue);
         string lP2 = Books.Picture(lDir, "p2.png", Color.Green);
         Books.Picture(lDir, "p1.png", Color.Red);
         Books.Picture(lDir, "cover.png", Color.Yellow);
         File.WriteAllText(Path.Combine(lDir, "notes.txt"), "x");
         string lNext = Directory.CreateDirectory(Path.Combine(lRoot, "vol2")).FullName;
         string lNextA = Books.Picture(lNext, "a.png", Color.Red);
         // A next folder with no pictures of its own: its first subfolder in natural order.
         for (int i = 2; i <= 10; i++)
            Books.Picture(Directory.CreateDirectory(Path.Combine(lRoot, "vol3", "c" + i)).FullName, "a.png", Color.Red);

         // notes.txt is left out, so the book holds cover(0), p1(1), p2(2) and p10(3), and it
         // opens on the named p2.
         CDirFile lBook = new CDirFile(lP2);
         Assert.Equal(4, lBook.Count);
         Assert.Equal("p2.png", lBook.Name);
         Assert.Equal(Color.Blue.ToArgb(), Argb(lBook.ImageSuivante()));
         // At the last picture, ImageSuivante stays put and returns p10 again.
         Assert.Equal(Color.Blue.ToArgb(), Argb(lBook.ImageSuivante()));
         Assert.Equal(3, lBook.Index);
         Assert.Equal(Color.Yellow.ToArgb(), Argb(lBook.ImageDebut()));
         // At index 0, ImagePrecedente stays at 0.
         lBook.ImagePrecedente();
         Assert.Equal(0, lBook.Index);
         Assert.Equal(Color.Yellow.ToArgb(), Argb(lBook.ImageCouverture()));
         Assert.Equal(lNext, lBook.VolumeSuivant());
         // c2 comes before c10 in natural order, though c10 would sort first by plain character
         // order.
         Assert.Equal(Path.Combine(lRoot, "vol3", "c2"), new CDirFile(lNextA).VolumeSuivant());
      }

      [Fact]
      public void ZipFileListsPicturesOnlyInNaturalOrder()
      {
         string lDir = Books.NewFolder();
         string lCbz = Books.Zip(Path.Combine(lDir, "tome1.cbz"), null, "p10.png", "readme.txt", "p2.png", "p1.png");
         Books.Zip(Path.Combine(lDir, "tome2.cbz"), null, "a.png");

         CZipFile lBook = new CZipFile(lCbz);
         // readme.txt is skipped, and unlike the folder book, a zip opens on its first picture in
         // natural order.
         Assert.Equal(3, lBook.Count);
         Assert.Equal("p1.png", lBook.Name);
         Assert.Equal(Color.Yellow.ToArgb(), Argb(lBook.ImageDebut()));
         Assert.Equal(Color.Blue.ToArgb(), Argb(lBook.ImageSuivante()));
         Assert.Equal(Color.Red.ToArgb(), Argb(lBook.ImageFin()));
         Assert.Equal("p10.png", lBook.Name);
         Assert.Equal(Path.Combine(lDir, "tome2.cbz"), lBook.VolumeSuivant());
         lBook.Close();
         // The archives' assembly resolver answers no other assembly's name.
         Assert.Throws<FileNotFoundException>(() => System.Reflection.Assembly.Load("NoSuchAssembly"));
      }

      [Fact]
      public void EncryptedZipAsksItsPasswordUntilItIsRight()
      {
         string lCbz = Books.Zip(Path.Combine(Books.NewFolder(), "secret.cbz"), "sesame", "p1.png", "p2.png");
         Action<string> lType = null;
         // Each queued answer types p and clicks OK. For the wrong password, the answer for the
         // next prompt is queued before the click, because the click is what triggers that next
         // prompt.
         lType = p => Books.Answer(f => f is frmInputDialog, f =>
         {
            f.Controls.OfType<TextBox>().Single().Text = p;
            if (p == "wrong")
               lType("sesame");
            f.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
         });
         // The constructor rejects "wrong", asks again, and accepts "sesame".
         lType("wrong");
         CZipFile lBook = new CZipFile(lCbz);
         Assert.Equal(2, lBook.Count);
         Assert.Equal(Color.Green.ToArgb(), Argb(lBook.Image(1)));

         // Cancelling the prompt leaves an empty book rather than throwing.
         Books.Answer(f => f is frmInputDialog, f => f.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.Cancel).PerformClick());
         Assert.Equal(0, new CZipFile(lCbz).Count);
      }

      [Fact]
      public void RarFileListsAndReadsItsPictures()
      {
         string lDir = Books.NewFolder();
         // p2 is drawn at 40×40 so its file differs from p1's. The archive stores p2 first, but
         // natural order puts p1 at index 0, which LengthImage(0) checks.
         byte[] lP1 = Books.Png(Color.Red), lP2 = Books.Png(Color.Green, 40, 40);
         string lCbr = Books.Rar(Path.Combine(lDir, "tome1.cbr"),
            new KeyValuePair<string, byte[]>("p2.png", lP2),
            new KeyValuePair<string, byte[]>("info.txt", new byte[] { 1, 2 }),
            new KeyValuePair<string, byte[]>("p1.png", lP1));
         Assert.True(CUtil.FileIsArchiveRar(lCbr));
         CZipFile lBook = new CZipFile(lCbr);
         Assert.Equal(2, lBook.Count);
         Assert.Equal(Color.Red.ToArgb(), Argb(lBook.ImageDebut()));
         Assert.Equal(Color.Green.ToArgb(), Argb(lBook.ImageSuivante()));
         Assert.Equal(lP1.Length, lBook.LengthImage(0));
         Assert.Equal(lP2.Length, lBook.LengthImage(1));
      }

      [Fact]
      public void PdfPagesComeAtTheSetResolution()
      {
         // Pages are 72×144 and 144×72 points. MuPDF gives 144×288, i.e. 2 pixels per point. With
         // HD quality the second page gives 576×288, i.e. 4 pixels per point.
         string lPdf = Books.Pdf(Path.Combine(Books.NewFolder(), "book.pdf"), new Size(72, 144), new Size(144, 72));
         Assert.True(CUtil.FileIsArchivePdf(lPdf));

         CPdfFile lMupdf = new CPdfFile(lPdf);
         Assert.Equal(2, lMupdf.Count);
         Assert.Equal(new Size(144, 288), lMupdf.ImageDebut().Size);
         lMupdf.setHDQuality = true;
         Assert.Equal(new Size(576, 288), lMupdf.ImageSuivante().Size);
         lMupdf.Close();

         Assert.True(CPdfFileGS.VersionPdf);
         CPdfFileGS lGs = new CPdfFileGS(lPdf);
         Assert.Equal(2, lGs.Count);
         // Read where it is: no copy in $Temp.
         string lTemp = Environment.GetEnvironmentVariable("Temp");
         Assert.False(File.Exists(Path.Combine(lTemp, "book.pdf")));
         // 72 points is 1 inch, so 150×300 means Ghostscript draws at 150 dpi. HD quality doubles
         // that to 300 dpi, giving 600×300.
         Assert.Equal(new Size(150, 300), lGs.ImageDebut().Size);
         lGs.setHDQuality = true;
         Assert.Equal(new Size(600, 300), lGs.ImageSuivante().Size);
         lGs.Close();

         // A name with a space is read from a copy in $Temp, deleted on Close.
         string lSpaced = Path.Combine(Path.GetDirectoryName(lPdf), "my book.pdf");
         File.Copy(lPdf, lSpaced);
         lGs = new CPdfFileGS(lSpaced);
         // The copy's name drops the space: "my book.pdf" becomes "mybook.pdf".
         Assert.True(File.Exists(Path.Combine(lTemp, "mybook.pdf")));
         Assert.Equal(2, lGs.Count);
         // Its next volume is looked for beside the PDF, not beside the copy.
         Assert.Equal(Books.Picture(Path.GetDirectoryName(lPdf), "tome2.png", Color.Red), lGs.VolumeSuivant());
         lGs.Close();
         Assert.False(File.Exists(Path.Combine(lTemp, "mybook.pdf")));
      }

      [Fact]
      public void FileKindsAndLoadImageWithAndWithoutFreeImage()
      {
         // Checks go by extension and ignore case. A bare "jpg" with no dot is not an image.
         Assert.True(CUtil.FileIsImage("a.JPG"));
         Assert.False(CUtil.FileIsImage("jpg"));
         Assert.True(CUtil.FileIsArchiveZip("a.cbz"));
         Assert.True(CUtil.FileIsArchive("a.CBR"));
         Assert.False(CUtil.FileIsCompatible("a.pdf"));
         Assert.False(CUtil.FileIsArchivePdf("a.txt"));
         // A path whose only dot is in the folder name gives false instead of throwing.
         Assert.False(CUtil.FileIsArchiveRar(Path.Combine("v1.0", "LICENSE")));
         Assert.False(CUtil.FileIsArchivePdf(Path.Combine("v1.0", "LICENSE")));

         string lFile = Books.Picture(Books.NewFolder(), "a.png", Color.Blue, 5, 4);
         Assert.True(CUtil.FreeImageAvailable);
         // Both loaders must give the same size and colour, whether reading from a file or from a
         // stream with the ".png" hint.
         foreach (bool lFreeImage in new[] { true, false })
         {
            Image lFromFile = CUtil.LoadImage(lFile, lFreeImage);
            Image lFromStream = CUtil.LoadImage(new MemoryStream(File.ReadAllBytes(lFile)), ".png", lFreeImage);
            Assert.Equal(new Size(5, 4), lFromFile.Size);
            Assert.Equal(Color.Blue.ToArgb(), Argb(lFromFile));
            Assert.Equal(Color.Blue.ToArgb(), Argb(lFromStream));
         }
      }

      [Fact]
      public void AnUnreadableArchiveLeavesCountAtZero()
      {
         string lBad = Path.Combine(Books.NewFolder(), "bad.cbz");
         File.WriteAllText(lBad, "not a zip");
         // An unreadable archive is expected to raise a message box, which this closes so the
         // constructor can finish with Count at 0.
         Books.CloseMessageBox();
         Assert.Equal(0, new CZipFile(lBad).Count);
         // The same bytes under a .cbr name go through the RAR reader, and it must also end with
         // Count at 0.
         File.Move(lBad, Path.ChangeExtension(lBad, ".cbr"));
         Books.CloseMessageBox();
         Assert.Equal(0, new CZipFile(Path.ChangeExtension(lBad, ".cbr")).Count);
      }
   }
}
