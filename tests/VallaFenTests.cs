using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
   public class VallaFenTests
   {
      // Chunks of a PNG that System.Drawing saves, by type (the CRC isn't checked by the reader).
      static Dictionary<string, byte[]> PngChunks(Color pColor)
      {
         MemoryStream lMs = new MemoryStream();
         using (Bitmap lBmp = new Bitmap(2, 2, PixelFormat.Format32bppArgb))
         {
            using (Graphics lG = Graphics.FromImage(lBmp))
               lG.Clear(pColor);
            lBmp.Save(lMs, ImageFormat.Png);
         }
         byte[] lPng = lMs.ToArray();
         Dictionary<string, byte[]> lChunks = new Dictionary<string, byte[]>();
         for (int lPos = 8; lPos < lPng.Length;)
         {
            int lLen = (lPng[lPos] << 24) | (lPng[lPos + 1] << 16) | (lPng[lPos + 2] << 8) | lPng[lPos + 3];
            string lType = Encoding.ASCII.GetString(lPng, lPos + 4, 4);
            byte[] lData = new byte[lLen];
            Array.Copy(lPng, lPos + 8, lData, 0, lLen);
            lChunks[lType] = lData;
            lPos += lLen + 12;
         }
         return lChunks;
      }

      static void Chunk(Stream pS, string pType, byte[] pData)
      {
         pS.Write(new byte[] { (byte)(pData.Length >> 24), (byte)(pData.Length >> 16), (byte)(pData.Length >> 8), (byte)pData.Length }, 0, 4);
         pS.Write(Encoding.ASCII.GetBytes(pType), 0, 4);
         pS.Write(pData, 0, pData.Length);
         pS.Write(new byte[4], 0, 4);
      }

      static string WriteApng(bool pTwoAcTL)
      {
         Dictionary<string, byte[]> lRed = PngChunks(Color.Red), lBlue = PngChunks(Color.Blue);
         string lFile = Path.GetTempFileName();
         using (FileStream lS = File.Create(lFile))
         {
            lS.Write(new byte[] { 0x89, 80, 78, 71, 13, 10, 0x1a, 10 }, 0, 8);
            Chunk(lS, "IHDR", lRed["IHDR"]);
            Chunk(lS, "acTL", new byte[] { 0, 0, 0, 2, 0, 0, 0, 0 });
            if (pTwoAcTL)
               Chunk(lS, "acTL", new byte[] { 0, 0, 0, 2, 0, 0, 0, 0 });
            Chunk(lS, "fcTL", new byte[26]);
            Chunk(lS, "IDAT", lRed["IDAT"]);
            Chunk(lS, "fcTL", new byte[26]);
            byte[] lFdat = new byte[lBlue["IDAT"].Length + 4];
            lFdat[3] = 3;
            lBlue["IDAT"].CopyTo(lFdat, 4);
            Chunk(lS, "fdAT", lFdat);
            Chunk(lS, "IEND", new byte[0]);
         }
         return lFile;
      }

      [Fact]
      public void ApngFramesDecodeToTheirPixels()
      {
         VallaFen.APNG lApng = new VallaFen.APNG();
         lApng.Load(WriteApng(false));
         Assert.Equal(2, lApng.NumEmbeddedPNG);
         Assert.Equal(Color.Red.ToArgb(), lApng[0].GetPixel(1, 1).ToArgb());
         Assert.Equal(Color.Blue.ToArgb(), lApng[1].GetPixel(1, 1).ToArgb());
         Assert.Throws<ArgumentException>(() => lApng[2]);
      }

      [Fact]
      public void ApngRefusesAWrongSignatureAndASecondAcTL()
      {
         string lFile = Path.GetTempFileName();
         File.WriteAllBytes(lFile, new byte[] { 0x89, 80, 78, 71, 13, 10, 0x1a, 0, 0, 0, 0, 0 });
         Assert.Throws<ApplicationException>(() => new VallaFen.APNG().Load(lFile));
         Assert.Throws<ApplicationException>(() => new VallaFen.APNG().Load(WriteApng(true)));
      }
   }
}
