/*
 * Stand-in for the FreeImageAPI .NET wrapper, written from the calls of ArchiveImageLib.CUtil: it
 * calls Debian's libfreeimage3 (libfreeimage.so.3) through P/Invoke; GetVersion throws when that
 * library is missing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace FreeImageAPI
{
   public enum FREE_IMAGE_FORMAT
   {
      FIF_UNKNOWN = -1,
      FIF_JPEG = 2,
      FIF_PNG = 13
   }

   public enum FREE_IMAGE_LOAD_FLAGS
   {
      DEFAULT = 0
   }

   public struct FIBITMAP
   {
      private IntPtr m_pData;

      public FIBITMAP(IntPtr pData)
      {
         m_pData = pData;
      }

      internal IntPtr Data { get { return m_pData; } }

      public bool IsNull { get { return m_pData == IntPtr.Zero; } }

      public void SetNull()
      {
         m_pData = IntPtr.Zero;
      }
   }

   public static class FreeImage
   {
      private const string LIB = "libfreeimage.so.3";

      [DllImport(LIB, EntryPoint = "FreeImage_GetVersion")]
      private static extern IntPtr GetVersionNative();
      [DllImport(LIB, EntryPoint = "FreeImage_Load")]
      private static extern IntPtr LoadNative(FREE_IMAGE_FORMAT fif, string filename, FREE_IMAGE_LOAD_FLAGS flags);
      [DllImport(LIB, EntryPoint = "FreeImage_OpenMemory")]
      private static extern IntPtr OpenMemory(IntPtr data, int size);
      [DllImport(LIB, EntryPoint = "FreeImage_CloseMemory")]
      private static extern void CloseMemory(IntPtr stream);
      [DllImport(LIB, EntryPoint = "FreeImage_GetFileTypeFromMemory")]
      private static extern FREE_IMAGE_FORMAT GetFileTypeFromMemory(IntPtr stream, int size);
      [DllImport(LIB, EntryPoint = "FreeImage_LoadFromMemory")]
      private static extern IntPtr LoadFromMemory(FREE_IMAGE_FORMAT fif, IntPtr stream, FREE_IMAGE_LOAD_FLAGS flags);
      [DllImport(LIB, EntryPoint = "FreeImage_GetBPP")]
      private static extern int GetBPP(IntPtr dib);
      [DllImport(LIB, EntryPoint = "FreeImage_GetWidth")]
      private static extern int GetWidth(IntPtr dib);
      [DllImport(LIB, EntryPoint = "FreeImage_GetHeight")]
      private static extern int GetHeight(IntPtr dib);
      [DllImport(LIB, EntryPoint = "FreeImage_ConvertTo24Bits")]
      private static extern IntPtr ConvertTo24BitsNative(IntPtr dib);
      [DllImport(LIB, EntryPoint = "FreeImage_ConvertTo32Bits")]
      private static extern IntPtr ConvertTo32BitsNative(IntPtr dib);
      [DllImport(LIB, EntryPoint = "FreeImage_ConvertToRawBits")]
      private static extern void ConvertToRawBits(IntPtr bits, IntPtr dib, int pitch, int bpp, uint redMask, uint greenMask, uint blueMask, bool topdown);
      [DllImport(LIB, EntryPoint = "FreeImage_Unload")]
      private static extern void UnloadNative(IntPtr dib);

      public static string GetVersion()
      {
         return Marshal.PtrToStringAnsi(GetVersionNative());
      }

      public static FIBITMAP Load(FREE_IMAGE_FORMAT fif, string filename, FREE_IMAGE_LOAD_FLAGS flags)
      {
         return new FIBITMAP(LoadNative(fif, filename, flags));
      }

      public static FIBITMAP LoadFromStream(Stream stream, FREE_IMAGE_LOAD_FLAGS flags, ref FREE_IMAGE_FORMAT format)
      {
         MemoryStream lCopy = new MemoryStream();
         stream.CopyTo(lCopy);
         byte[] lData = lCopy.ToArray();
         GCHandle lPin = GCHandle.Alloc(lData, GCHandleType.Pinned);
         IntPtr lMemory = OpenMemory(lPin.AddrOfPinnedObject(), lData.Length);
         try
         {
            FREE_IMAGE_FORMAT lFound = GetFileTypeFromMemory(lMemory, lData.Length);
            if (lFound != FREE_IMAGE_FORMAT.FIF_UNKNOWN)
               format = lFound;
            return new FIBITMAP(LoadFromMemory(format, lMemory, flags));
         }
         finally
         {
            CloseMemory(lMemory);
            lPin.Free();
         }
      }

      public static PixelFormat GetPixelFormat(FIBITMAP dib)
      {
         switch (GetBPP(dib.Data))
         {
            case 1: return PixelFormat.Format1bppIndexed;
            case 4: return PixelFormat.Format4bppIndexed;
            case 8: return PixelFormat.Format8bppIndexed;
            case 16: return PixelFormat.Format16bppRgb565;
            case 24: return PixelFormat.Format24bppRgb;
            case 32: return PixelFormat.Format32bppArgb;
         }
         return PixelFormat.Undefined;
      }

      public static FIBITMAP ConvertTo24Bits(FIBITMAP dib)
      {
         return new FIBITMAP(ConvertTo24BitsNative(dib.Data));
      }

      /// <summary>A copy of the image as a 24-bit or, for other depths, a 32-bit Bitmap.</summary>
      public static Bitmap GetBitmap(FIBITMAP dib)
      {
         if (dib.IsNull)
            throw new ArgumentNullException("dib");
         IntPtr lDib = GetBPP(dib.Data) == 24 ? dib.Data : ConvertTo32BitsNative(dib.Data);
         int lBpp = GetBPP(lDib);
         // FreeImage.NET's GetBitmap keeps an indexed or 16-bit image at its own depth with its
         // palette. This stub converts every depth other than 24 to 32-bit ARGB, so it never hands
         // back an indexed Bitmap.
         Bitmap lBitmap = new Bitmap(GetWidth(lDib), GetHeight(lDib), lBpp == 24 ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb);
         BitmapData lData = lBitmap.LockBits(new System.Drawing.Rectangle(0, 0, lBitmap.Width, lBitmap.Height), ImageLockMode.WriteOnly, lBitmap.PixelFormat);
         ConvertToRawBits(lData.Scan0, lDib, lData.Stride, lBpp, 0x00FF0000, 0x0000FF00, 0x000000FF, true);
         lBitmap.UnlockBits(lData);
         if (lDib != dib.Data)
            UnloadNative(lDib);
         return lBitmap;
      }

      public static void Unload(FIBITMAP dib)
      {
         UnloadNative(dib.Data);
      }
   }
}
