/*
 * Wraps the cropping library's automatic border crop behind an availability check. When
 * IsAvailable is false, ApplyAutoCrop returns the same bitmap and Size returns 0 instead of 4. The
 * level integer is cast straight to the library's eLevel enum.
 */
namespace LireBD
{
   class CAutoCrop
   {
      internal static bool IsAvailable
      {
         get
         {
            try
            {
               return true;
            }
            catch
            {
               return false;
            }
         }
      }
      internal static int Size()
      {
         if (CAutoCrop.IsAvailable)
            return 4;
         else
            return 0;
      }
      internal static System.Drawing.Image ApplyAutoCrop(System.Drawing.Bitmap pImage_E, int pLevel)
      {
         if (CAutoCrop.IsAvailable)
            return ImageProcessorLib.CAutoCrop.AutoCropTurboAuto(pImage_E, (ImageProcessorLib.CAutoCrop.eLevel)pLevel);
         else
            return pImage_E;
      }
   }
}
