/*
 * Example: opens the PDF named on the command line with ArchiveImageLib.CPdfFileGS, prints its
 * page count and writes each page beside it as NAME.N.png.
 */
using System;
using System.Drawing.Imaging;

namespace PdfPages
{
   static class Program
   {
      static void Main(string[] args)
      {
         ArchiveImageLib.CPdfFileGS lPdf = new ArchiveImageLib.CPdfFileGS(args[0]);
         Console.WriteLine(lPdf.Count + " pages");
         for (int i = 0; i < lPdf.Count; i++)
         {
            string lFile = args[0] + "." + (i + 1) + ".png";
            lPdf.Image(i).Save(lFile, ImageFormat.Png);
            Console.WriteLine(lFile);
         }
         lPdf.Close();
      }
   }
}
