/*
 * Example: loads the APNG named on the command line with VallaFen.APNG and writes each frame
 * beside it as NAME.N.png.
 */
using System;
using System.Drawing.Imaging;

namespace ApngFrames
{
   static class Program
   {
      static void Main(string[] args)
      {
         VallaFen.APNG lApng = new VallaFen.APNG();
         lApng.Load(args[0]);
         for (int i = 0; i < lApng.NumEmbeddedPNG; i++)
         {
            string lFile = args[0] + "." + i + ".png";
            lApng[i].Save(lFile, ImageFormat.Png);
            Console.WriteLine(lFile);
         }
      }
   }
}
