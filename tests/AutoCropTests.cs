/*
 * Checks that CAutoCrop.AutoCropTurboAuto cuts a uniform margin away from the content, that the
 * level argument decides whether a slightly different pixel still counts as margin, and that an
 * image with no uniform margin comes back at full size. Page builds each 40x30 test image with a
 * 20x10 black block inside the margin colour.
 */
using System.Drawing;
using ImageProcessorLib;
using Xunit;

namespace Tests
{
   public class AutoCropTests
   {
      static Bitmap Page(Color pMargin)
      {
         Bitmap lBmp = new Bitmap(40, 30);
         using (Graphics lG = Graphics.FromImage(lBmp))
         {
            lG.Clear(pMargin);
            // The block covers x 5 to 24 and y 3 to 12, so a full crop is exactly 20x10 with black
            // at its (0, 0).
            lG.FillRectangle(Brushes.Black, 5, 3, 20, 10);
         }
         return lBmp;
      }

      [Fact]
      public void MarginsAreCutAway()
      {
         Bitmap lCrop = CAutoCrop.AutoCropTurboAuto(Page(Color.White), CAutoCrop.eLevel.Level0);
         Assert.Equal(new Size(20, 10), lCrop.Size);
         Assert.Equal(Color.Black.ToArgb(), lCrop.GetPixel(0, 0).ToArgb());
      }

      [Fact]
      public void LevelSetsHowFarAMarginPixelMayBe()
      {
         Bitmap lPage = Page(Color.White);
         // Kept as content, the grey corner stretches the crop from (5, 3) to (39, 29), which
         // gives 35 wide and 27 high at Level0; at Level4 it counts as margin and the crop falls
         // back to the block.
         lPage.SetPixel(39, 29, Color.FromArgb(230, 230, 230));
         Assert.Equal(new Size(35, 27), CAutoCrop.AutoCropTurboAuto(lPage, CAutoCrop.eLevel.Level0).Size);
         Assert.Equal(new Size(20, 10), CAutoCrop.AutoCropTurboAuto(lPage, CAutoCrop.eLevel.Level4).Size);
      }

      [Fact]
      public void APageWithoutMarginsComesBackWhole()
      {
         Bitmap lPage = new Bitmap(40, 30);
         // Alternating pixels leave no row or column of one colour to cut.
         for (int y = 0; y < 30; y++)
            for (int x = 0; x < 40; x++)
               lPage.SetPixel(x, y, (x + y) % 2 == 0 ? Color.Black : Color.White);
         Assert.Equal(new Size(40, 30), CAutoCrop.AutoCropTurboAuto(lPage, CAutoCrop.eLevel.Level4).Size);
         // A new bitmap is one colour throughout, and an image that is all margin is expected back
         // unchanged rather than cropped to nothing.
         Bitmap lBlank = new Bitmap(8, 6);
         Assert.Equal(new Size(8, 6), CAutoCrop.AutoCropTurboAuto(lBlank, CAutoCrop.eLevel.Level0).Size);
      }
   }
}
