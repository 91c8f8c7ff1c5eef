/*
 * Stand-in for Cyotek.GhostScript, written from the calls of CPdfFileGS: the work is done by
 * Debian's ghostscript program gs, which counts the pages of a PDF and draws one at a given
 * resolution.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace Cyotek.GhostScript
{
   public enum ImageFormat
   {
      Png24
   }

   /// <summary>Created only to test that Ghostscript is there: throws when it isn't.</summary>
   public class GhostScriptAPI : IDisposable
   {
      public GhostScriptAPI()
      {
         Stubs.Run.Program("gs", "--version");
      }

      public void Dispose()
      {
      }
   }
}

namespace Cyotek.GhostScript.PdfConversion
{
   public class Pdf2ImageSettings
   {
      public int Dpi = 150;
      public ImageFormat ImageFormat = ImageFormat.Png24;
   }

   public class Pdf2Image
   {
      private readonly string m_sPath;

      public Pdf2Image(string pPath)
      {
         m_sPath = Path.GetFullPath(pPath);
         Settings = new Pdf2ImageSettings();
      }

      public Pdf2ImageSettings Settings { get; private set; }

      public int PageCount
      {
         get
         {
            string lPostScript = "(" + m_sPath.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") (r) file runpdfbegin pdfpagecount = quit";
            return int.Parse(Encoding.ASCII.GetString(Stubs.Run.Program("gs", "-q", "-dNODISPLAY", "-dNOSAFER", "-c", lPostScript)).Trim());
         }
      }

      /// <summary>Page <paramref name="pPage"/>, from 1, drawn at Settings.Dpi.</summary>
      public Bitmap GetImage(int pPage)
      {
         byte[] lPng = Stubs.Run.Program("gs", "-q", "-dSAFER", "-dBATCH", "-dNOPAUSE", "-sDEVICE=png16m", "-r" + Settings.Dpi,
            "-dFirstPage=" + pPage, "-dLastPage=" + pPage, "-sOutputFile=-", m_sPath);
         return new Bitmap(new MemoryStream(lPng));
      }
   }
}
