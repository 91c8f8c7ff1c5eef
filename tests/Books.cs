using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
   // Books that the tests read: pictures, ZIP/CBZ, RAR and PDF files in a new temporary folder.
   static class Books
   {
      static readonly string Root = Path.Combine(Path.GetTempPath(), "lirebd-tests");

      // The books go when the tests' AppDomain unloads, so that nothing stays in $Temp.
      static Books()
      {
         AppDomain.CurrentDomain.DomainUnload += (s, e) => { if (Directory.Exists(Root)) Directory.Delete(Root, true); };
      }

      // A folder with no sibling, so that the search for a next volume, which moves on to the
      // next sibling folder at a folder's end, never reaches another test's books.
      public static string NewFolder()
      {
         string lDir = Path.Combine(Root, Guid.NewGuid().ToString("N"), "books");
         Directory.CreateDirectory(lDir);
         return lDir;
      }

      public static byte[] Png(Color pColor, int pWidth = 20, int pHeight = 30)
      {
         using (Bitmap lBmp = new Bitmap(pWidth, pHeight))
         using (MemoryStream lMs = new MemoryStream())
         {
            using (Graphics lG = Graphics.FromImage(lBmp))
               lG.Clear(pColor);
            lBmp.Save(lMs, ImageFormat.Png);
            return lMs.ToArray();
         }
      }

      public static string Picture(string pDir, string pName, Color pColor, int pWidth = 20, int pHeight = 30)
      {
         string lFile = Path.Combine(pDir, pName);
         File.WriteAllBytes(lFile, Png(pColor, pWidth, pHeight));
         return lFile;
      }

      // A ZIP of the named entries; a name ending in .png gets a picture of the next colour.
      public static string Zip(string pFile, string pPassword, params string[] pNames)
      {
         Color[] lColors = { Color.Red, Color.Green, Color.Blue, Color.Yellow };
         using (ZipOutputStream lZip = new ZipOutputStream(File.Create(pFile)))
         {
            lZip.Password = pPassword;
            for (int i = 0; i < pNames.Length; i++)
            {
               byte[] lData = pNames[i].EndsWith(".png") ? Png(lColors[i % lColors.Length]) : Encoding.ASCII.GetBytes("text");
               lZip.PutNextEntry(new ZipEntry(pNames[i]));
               lZip.Write(lData, 0, lData.Length);
            }
         }
         return pFile;
      }

      // A RAR 4 archive of stored (uncompressed) entries.
      public static string Rar(string pFile, params KeyValuePair<string, byte[]>[] pEntries)
      {
         using (BinaryWriter lW = new BinaryWriter(File.Create(pFile)))
         {
            lW.Write(new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 });
            RarBlock(lW, 0x73, 0, new byte[6]);
            foreach (KeyValuePair<string, byte[]> lEntry in pEntries)
            {
               byte[] lName = Encoding.ASCII.GetBytes(lEntry.Key);
               Crc32 lCrc = new Crc32();
               lCrc.Update(lEntry.Value);
               MemoryStream lHead = new MemoryStream();
               BinaryWriter lH = new BinaryWriter(lHead);
               lH.Write(lEntry.Value.Length);      // packed size
               lH.Write(lEntry.Value.Length);      // unpacked size
               lH.Write((byte)2);                  // host OS: Windows
               lH.Write((uint)lCrc.Value);
               lH.Write(0x5A210000);               // DOS date and time
               lH.Write((byte)20);                 // version needed
               lH.Write((byte)0x30);               // method: store
               lH.Write((short)lName.Length);
               lH.Write(0x20);                     // attributes
               lH.Write(lName);
               RarBlock(lW, 0x74, 0x8000, lHead.ToArray());
               lW.Write(lEntry.Value);
            }
            RarBlock(lW, 0x7B, 0x4000, new byte[0]);
         }
         return pFile;
      }

      static void RarBlock(BinaryWriter pW, byte pType, ushort pFlags, byte[] pRest)
      {
         MemoryStream lBlock = new MemoryStream();
         BinaryWriter lB = new BinaryWriter(lBlock);
         lB.Write(pType);
         lB.Write(pFlags);
         lB.Write((short)(pRest.Length + 7));
         lB.Write(pRest);
         Crc32 lCrc = new Crc32();
         lCrc.Update(lBlock.ToArray());
         pW.Write((short)lCrc.Value);
         pW.Write(lBlock.ToArray());
      }

      // A PDF of blank pages of the given sizes in points.
      public static string Pdf(string pFile, params Size[] pPages)
      {
         List<string> lObjects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [" + string.Join(" ", pPages.Select((p, i) => (i + 3) + " 0 R")) + "] /Count " + pPages.Length + " >>" };
         lObjects.AddRange(pPages.Select(p => "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + p.Width + " " + p.Height + "] >>"));
         StringBuilder lPdf = new StringBuilder("%PDF-1.4\n");
         List<int> lOffsets = new List<int>();
         for (int i = 0; i < lObjects.Count; i++)
         {
            lOffsets.Add(lPdf.Length);
            lPdf.Append(i + 1).Append(" 0 obj\n").Append(lObjects[i]).Append("\nendobj\n");
         }
         int lXref = lPdf.Length;
         lPdf.Append("xref\n0 ").Append(lObjects.Count + 1).Append("\n0000000000 65535 f \n");
         foreach (int lOffset in lOffsets)
            lPdf.Append(lOffset.ToString("D10")).Append(" 00000 n \n");
         lPdf.Append("trailer\n<< /Size ").Append(lObjects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(lXref).Append("\n%%EOF\n");
         File.WriteAllText(pFile, lPdf.ToString());
         return pFile;
      }

      // Runs pAnswer, on its own thread, on the next open form that pWhich accepts: the tests
      // answer the modal dialogs and message boxes of the code under test that way.
      static readonly HashSet<Form> Answered = new HashSet<Form>();

      public static void Answer(Func<Form, bool> pWhich, Action<Form> pAnswer)
      {
         new Thread(() =>
         {
            for (int i = 0; i < 400; i++)
            {
               Form lForm = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => pWhich(f) && f.Visible);
               bool lNew;
               lock (Answered)
                  lNew = lForm != null && Answered.Add(lForm);
               if (lNew)
               {
                  Thread.Sleep(100);
                  lForm.BeginInvoke(new Action(() =>
                  {
                     // A form shown again (LireBD keeps its Go to dialogs) may be answered again.
                     lForm.VisibleChanged += (s, e) => { lock (Answered) Answered.Remove(lForm); };
                     pAnswer(lForm);
                  }));
                  return;
               }
               Thread.Sleep(50);
            }
         }) { IsBackground = true }.Start();
      }

      public static void CloseMessageBox()
      {
         Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Close());
      }
   }
}
