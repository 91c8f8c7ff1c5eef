/*
 * Builds small animated PNGs by hand out of chunks taken from palette PNGs that System.Drawing
 * saves, then checks VallaFen.APNG against them. The checks cover the frame count, each frame's
 * size and pixels, the indexer's range, a second Load on the same reader, and ApplicationException
 * for a bad signature or a repeated acTL. PngChunks splits a saved image into chunks by type,
 * Chunk writes one chunk back, and WriteApng puts them in APNG order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace Tests
{
   public class VallaFenTests
   {
      // Chunks, by type, of a square palette PNG (red, blue) that System.Drawing saves with every
      // pixel at pIndex (the CRC isn't checked by the reader).
      static Dictionary<string, byte[]> PngChunks(int pSize, byte pIndex)
      {
         MemoryStream lMs = new MemoryStream();
         // Only palette entries 0 and 1 are set, so pIndex must be 0 or 1.
         using (Bitmap lBmp = new Bitmap(pSize, pSize, PixelFormat.Format8bppIndexed))
         {
            ColorPalette lPalette = lBmp.Palette;
            lPalette.Entries[0] = Color.Red;
            lPalette.Entries[1] = Color.Blue;
            lBmp.Palette = lPalette;
            BitmapData lData = lBmp.LockBits(new Rectangle(0, 0, pSize, pSize), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            // Every byte of each row, stride padding included, gets pIndex, so every pixel uses
            // that palette entry.
            for (int i = 0; i < lData.Stride * pSize; i++)
               Marshal.WriteByte(lData.Scan0, i, pIndex);
            lBmp.UnlockBits(lData);
            lBmp.Save(lMs, ImageFormat.Png);
         }
         byte[] lPng = lMs.ToArray();
         Dictionary<string, byte[]> lChunks = new Dictionary<string, byte[]>();
         // Starts past the 8-byte signature. Each chunk is a 4-byte big-endian length, a 4-byte
         // type, the data and a 4-byte CRC, hence the step of length plus 12. A later chunk of the
         // same type replaces an earlier one in the dictionary.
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
         // The length is written big-endian, and four zero bytes fill the CRC field.
         pS.Write(new byte[] { (byte)(pData.Length >> 24), (byte)(pData.Length >> 16), (byte)(pData.Length >> 8), (byte)pData.Length }, 0, 4);
         pS.Write(Encoding.ASCII.GetBytes(pType), 0, 4);
         pS.Write(pData, 0, pData.Length);
         pS.Write(new byte[4], 0, 4);
      }

      // Frame control: sequence number, width, height, x and y offsets, delay, dispose and blend.
      static byte[] Fctl(byte pSize, byte pOffset)
      {
         // The fields are big-endian and the values fit in one byte, so only each field's low byte
         // is set: 7 for width, 11 for height, 15 for x and 19 for y. Sequence number, delay,
         // dispose and blend all stay zero.
         byte[] lFctl = new byte[26];
         lFctl[7] = lFctl[11] = pSize;
         lFctl[15] = lFctl[19] = pOffset;
         return lFctl;
      }

      // A 2x2 red frame whose data spans two IDAT chunks, then a 1x1 blue frame at (1, 1), with
      // one palette.
      static string WriteApng(bool pTwoAcTL)
      {
         Dictionary<string, byte[]> lRed = PngChunks(2, 0), lBlue = PngChunks(1, 1);
         string lFile = Path.Combine(Books.NewFolder(), "anim.png");
         using (FileStream lS = File.Create(lFile))
         {
            lS.Write(new byte[] { 0x89, 80, 78, 71, 13, 10, 0x1a, 10 }, 0, 8);
            Chunk(lS, "IHDR", lRed["IHDR"]);
            Chunk(lS, "PLTE", lRed["PLTE"]);
            // Frame count 2 and play count 0, both as 4-byte big-endian values.
            Chunk(lS, "acTL", new byte[] { 0, 0, 0, 2, 0, 0, 0, 0 });
            if (pTwoAcTL)
               Chunk(lS, "acTL", new byte[] { 0, 0, 0, 2, 0, 0, 0, 0 });
            Chunk(lS, "fcTL", Fctl(2, 0));
            // Splitting the IDAT data after three bytes makes the reader join one frame's data
            // across two IDAT chunks.
            Chunk(lS, "IDAT", lRed["IDAT"].Take(3).ToArray());
            Chunk(lS, "IDAT", lRed["IDAT"].Skip(3).ToArray());
            Chunk(lS, "fcTL", Fctl(1, 1));
            // An fdAT holds a 4-byte sequence number, here 3, followed by bytes that an IDAT would
            // hold.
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
         // The blue frame is decoded with the red image's palette, whose entry 1 is blue.
         Assert.Equal(Color.Red.ToArgb(), lApng[0].GetPixel(1, 1).ToArgb());
         Assert.Equal(new Size(1, 1), lApng[1].Size);
         Assert.Equal(Color.Blue.ToArgb(), lApng[1].GetPixel(0, 0).ToArgb());
         // An index past the last frame throws.
         Assert.Throws<ArgumentException>(() => lApng[2]);
         // The same reader loads a second file.
         lApng.Load(WriteApng(false));
         Assert.Equal(2, lApng.NumEmbeddedPNG);
      }

      [Fact]
      public void ApngRefusesAWrongSignatureAndASecondAcTL()
      {
         string lFile = Path.Combine(Books.NewFolder(), "bad.png");
         // The last signature byte differs, and the file stops after 12 bytes.
         File.WriteAllBytes(lFile, new byte[] { 0x89, 80, 78, 71, 13, 10, 0x1a, 0, 0, 0, 0, 0 });
         Assert.Throws<ApplicationException>(() => new VallaFen.APNG().Load(lFile));
         Assert.Throws<ApplicationException>(() => new VallaFen.APNG().Load(WriteApng(true)));
      }
   }
}
