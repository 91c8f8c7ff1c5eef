/*
 * Shared helpers for the reader: file-type constants and setting enums, a directory scan for
 * readable files, and GDI+ routines that rescale images, blend two images into a cross-fade frame
 * and compute an image's blended color. It also wraps the kernel32 private-profile functions used
 * for .ini storage. Each routine that returns an image creates a new one owned by the caller and
 * leaves its input images undisposed. The fade routines size their output by weighting the two
 * input sizes with the blend factor and dividing by pFactor, so the frame moves from one size
 * toward the other as the factor changes.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;

using System.Runtime.ExceptionServices;
using System.Security;

namespace LireBD
{
    class CUtil
    {
        // *****************************************************************************
        // Déclarartion pour I/O Options Globales
        // *****************************************************************************
        #region Options globales
        internal const string FORMAT_IMAGE = "*.BMP;*.JPG;*.JPEG;*.GIF;*.PNG";
        /// <summary>
        /// Semicolon-separated upper-case wildcard patterns, in the form used by file dialog
        /// filters.
        /// </summary>
        internal const string FORMAT_ARCHIVE_ZIP = "*.ZIP;*.CBZ";
        internal const string FORMAT_ARCHIVE_RAR = "*.RAR;*.CBR";

        /// <summary>
        /// Stored in the .ini as an integer under BoutonMilieu, so member order is part of the
        /// saved format.
        /// </summary>
        internal enum teActionBouton
        {
            eFICHIER,
            ePLEINECRAN,
            eOPTION
        }

        /// <summary>
        /// Stored in the .ini as an integer under ZoomType and used as an index into m_sZoom, so
        /// reordering members changes both saved files and display text.
        /// </summary>
        internal enum teZoom
        {
            eZNONE,
            eZAUTO,
            eZAUTOMAX,
            eZFACTOR,
            eZIMAGE
        }

        internal enum teCentrage
        {
            eGAUCHE,
            eCENTRE,
            eDROITE
        }

        /// <summary>
        /// Display names indexed by the teZoom integer value, so their order must match the enum.
        /// There are five entries for five values, and any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string[] m_sZoom = { "none", "auto", "auto max", "factor", "image" };

        internal static string Zoom_txt(CUtil.teZoom pZoomType_E)
        {
            return m_sZoom[(int)pZoomType_E];
        }

        /// <summary>
        /// Win32 private-profile functions that read and write .ini-style key=value files by path.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        #endregion

        #region Divers
        // *****************************************************************************
        // Teste si au moins un  fichier image ou zip existe dans le dossier spécifié
        // *****************************************************************************
        internal static bool FileExistsInDir(string pDir_E)
        {
            // Looks only at files directly in the folder, not in subfolders, and stops at the
            // first one ArchiveImageLib accepts. A missing folder or any exception, such as denied
            // access, yields false.
            try
            {
                DirectoryInfo di = new DirectoryInfo(pDir_E);
                if (di.Exists)
                {
                    FileInfo[] files = di.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        if (ArchiveImageLib.CUtil.FileIsCompatible(file.Name))
                            return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion


        #region Bitmap
        // *****************************************************************************
        // Redimentionnage (ne pas utiliser si redimentionnage > 400%: déformation image)
        // *****************************************************************************
        internal static Image resizeImage(Image imgToResize, Size size)
        {
            // Stretches the whole source into a new bitmap of exactly the given size, ignoring
            // aspect ratio; a zero width or height makes the Bitmap constructor throw.
            int destWidth = size.Width;
            int destHeight = size.Height;

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }

        // *****************************************************************************
        // Redimentionnage / facteur
        // *****************************************************************************
        internal static Image resizeImage(Image imgToResize, double pFactor)
        {
            // Both sides are scaled by the same factor and rounded with Math.Round's default
            // to-even rule, so 801x600 at 0.5 gives 400x300 because 400.5 rounds to 400.
            int destWidth = (int)Math.Round(imgToResize.Width * pFactor);
            int destHeight = (int)Math.Round(imgToResize.Height * pFactor);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }

        // *****************************************************************************
        // Fondu enchainé 2 images
        // *****************************************************************************
        internal static Bitmap FadeImages_2(Image picSrc1, Image picSrc2, float pAlpha, double pFactor = 1.0)
        {
            // Create two image attribute objects, which we will use to control the opacities of the two images.
            ImageAttributes imgAttrib1 = new ImageAttributes();
            ImageAttributes imgAttrib2 = new ImageAttributes();

            // Create the final bitmap that we will be drawing into.
            Bitmap bmpOverlay = new Bitmap((int)(((picSrc1.Width * pAlpha) + (picSrc2.Width * (1f - pAlpha))) / pFactor), (int)(((picSrc1.Height * pAlpha) + (picSrc2.Height * (1f - pAlpha))) / pFactor));
            Graphics g = Graphics.FromImage(bmpOverlay);

            // Draw the first image
            GraphicsUnit units = GraphicsUnit.Pixel;
            Rectangle bounds = Rectangle.Round(bmpOverlay.GetBounds(ref units));
            // Zeroing the alpha row and putting pAlpha in the translation row makes every drawn
            // pixel's alpha exactly pAlpha, whatever its own transparency. Red, green and blue
            // pass through unchanged.
            ColorMatrix matrix1 = new ColorMatrix(new float[][]
            {
                new float[]{1,0,0,0,0},
                new float[]{0,1,0,0,0},
                new float[]{0,0,1,0,0},
                new float[]{0,0,0,0,0},
                new float[]{0,0,0,pAlpha,1}

            });
            imgAttrib1.SetColorMatrix(matrix1);
            // Each image is stretched over the full overlay bounds, so both fill the same area
            // even when their sizes differ.
            g.DrawImage(picSrc1, bounds, 0, 0, picSrc1.Width, picSrc1.Height, GraphicsUnit.Pixel, imgAttrib1);

            // Draw the second image
            ColorMatrix matrix2 = new ColorMatrix(new float[][]
            {
                new float[]{1,0,0,0,0},
                new float[]{0,1,0,0,0},
                new float[]{0,0,1,0,0},
                new float[]{0,0,0,0,0},
                new float[]{0,0,0,1 - pAlpha,1}

            });

            // The second image gets the complementary opacity, so pAlpha 0.25 draws the first at
            // 25% and the second at 75% on top of it.
            imgAttrib2.SetColorMatrix(matrix2);
            g.DrawImage(picSrc2, bounds, 0, 0, picSrc2.Width, picSrc2.Height, GraphicsUnit.Pixel, imgAttrib2);
            g.Dispose();
            imgAttrib1.Dispose();
            imgAttrib2.Dispose();

            return bmpOverlay;
        }

        /// <summary>
        /// Draws the first image at full opacity and lays the second over it with its alpha
        /// multiplied by 1 - pAlpha. At pAlpha 0 the second image covers the first wherever it is
        /// opaque.
        /// </summary>
        internal static Bitmap FadeImages_3(Image picSrc1, Image picSrc2, float pAlpha, double pFactor = 1.0)
        {
            ColorMatrix matrix1 = new ColorMatrix();
            matrix1.Matrix33 = pAlpha;
            ImageAttributes attributes1 = new ImageAttributes();
            attributes1.SetColorMatrix(matrix1, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            ColorMatrix matrix2 = new ColorMatrix();
            matrix2.Matrix33 = 1f - pAlpha;
            ImageAttributes attributes2 = new ImageAttributes();
            attributes2.SetColorMatrix(matrix2, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            Bitmap bmpOverlay = new Bitmap((int)(((picSrc1.Width * pAlpha) + (picSrc2.Width * (1f - pAlpha))) / pFactor), (int)(((picSrc1.Height * pAlpha) + (picSrc2.Height * (1f - pAlpha))) / pFactor));
            Graphics graphics1 = Graphics.FromImage(bmpOverlay);
            GraphicsUnit units = GraphicsUnit.Pixel;
            Rectangle bounds = Rectangle.Round(bmpOverlay.GetBounds(ref units));
            graphics1.DrawImage(picSrc1, bounds, 0, 0, picSrc1.Width, picSrc1.Height, GraphicsUnit.Pixel);
            graphics1.DrawImage(picSrc2, bounds, 0, 0, picSrc2.Width, picSrc2.Height, GraphicsUnit.Pixel, attributes2);
            graphics1.Dispose();
            attributes1.Dispose();
            attributes2.Dispose();

            return bmpOverlay;
        }

        /// <summary>
        /// Draws both images stretched over the overlay on a transparent background: the first with
        /// its alpha multiplied by pAlpha, the second by 1 - pAlpha.
        /// </summary>
        internal static Bitmap FadeImages(Image picSrc1, Image picSrc2, float pAlpha, double pFactor = 1.0)
        {
            ColorMatrix matrix1 = new ColorMatrix();
            matrix1.Matrix33 = pAlpha;
            ImageAttributes attributes1 = new ImageAttributes();
            attributes1.SetColorMatrix(matrix1, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            ColorMatrix matrix2 = new ColorMatrix();
            matrix2.Matrix33 = 1f - pAlpha;
            ImageAttributes attributes2 = new ImageAttributes();
            attributes2.SetColorMatrix(matrix2, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            // Output size is the two sizes weighted by pAlpha, divided by pFactor and truncated.
            // For 1000x800 and 600x400 at pAlpha 0.25 this gives 700x500, or 350x250 with pFactor
            // 2.
            Bitmap bmpOverlay = new Bitmap((int)(((picSrc1.Width * pAlpha) + (picSrc2.Width * (1f - pAlpha))) / pFactor), (int)(((picSrc1.Height * pAlpha) + (picSrc2.Height * (1f - pAlpha))) / pFactor));
            Graphics graphics1 = Graphics.FromImage(bmpOverlay);
            GraphicsUnit units = GraphicsUnit.Pixel;
            Rectangle bounds = Rectangle.Round(bmpOverlay.GetBounds(ref units));
            graphics1.DrawImage(picSrc1, bounds, 0, 0, picSrc1.Width, picSrc1.Height, GraphicsUnit.Pixel, attributes1);
            // Drawing composes over what is already there. Two opaque images at pAlpha 0.5 leave
            // alpha 0.5 + 0.5 × 0.5 = 0.75, so the frame stays partly transparent unless one side
            // is drawn at full strength.
            graphics1.DrawImage(picSrc2, bounds, 0, 0, picSrc2.Width, picSrc2.Height, GraphicsUnit.Pixel, attributes2);
            graphics1.Dispose();
            attributes1.Dispose();
            attributes2.Dispose();

            return bmpOverlay;
        }

        /// <summary>
        /// Fade the specified bitmap.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="opacity"></param>
        /// <returns></returns>
        private static Bitmap FadeBitmap(Image bmp, float opacity)
        {
            // Copies the image at its own size into a 32-bit ARGB bitmap, with every pixel's alpha
            // multiplied by opacity.
            var bmpOut = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);

            using (var imgAtt = new ImageAttributes())
            {
                // Set image opacity
                var cMatx = new ColorMatrix();
                cMatx.Matrix33 = opacity;
                imgAtt.SetColorMatrix(cMatx);

                // Draw image with new matrix
                PointF[] destPoints = { new PointF(0,0), new PointF(bmp.Width,0), new PointF(0, bmp.Height) };
                // The three points mark the upper-left, upper-right and lower-left corners, so the
                // image is drawn at its pixel size with no stretching.
                using (var g = Graphics.FromImage(bmpOut))
                    g.DrawImage(bmp, destPoints, new RectangleF(PointF.Empty, bmp.Size), GraphicsUnit.Pixel, imgAtt);
            }

            return bmpOut;
        }

        /// <summary>
        /// Draws the old image unscaled at the origin, then a copy of the new image with its alpha
        /// multiplied by _fadeOpacity on top, and finally scales the result by 1 / pFactor. The
        /// canvas size weights the old image by _fadeOpacity and the new one by 1 - _fadeOpacity,
        /// so 1000 and 600 wide at 0.25 give 700.
        /// </summary>
        internal static Image FadeBitmapPaint(Image oldImage, Image newImage, float _fadeOpacity, double pFactor = 1.0)
        {
            Bitmap newBmp = new Bitmap((int)((oldImage.Width * _fadeOpacity) + (newImage.Width * (1f - _fadeOpacity))), (int)((oldImage.Height * _fadeOpacity) + (newImage.Height * (1f - _fadeOpacity))));

            using (var g = Graphics.FromImage(newBmp))
            {
                //Draw old bitmap (100% opacity)
                g.DrawImageUnscaled(oldImage, Point.Empty);

                //Draw new bitmap (fading opacity)
                using (var bmp = FadeBitmap(newImage, _fadeOpacity))
                    g.DrawImageUnscaled(bmp, Point.Empty);
            }

            // With pFactor 2 the frame is halved, so 700x500 becomes 350x250. The full-size
            // intermediate is disposed once the scaled copy exists.
            Image rtn = resizeImage(newBmp, 1.0 / pFactor);
            newBmp.Dispose();
            return rtn;
        }
        #endregion Bitmap

        #region Color
        // *****************************************************************************
        // Couleur dominante de l'image
        // *****************************************************************************
        internal static Color ColorImage2(Image imgToResize)
        {
            try
            {
                // Shrinking the whole image to one pixel with bilinear filtering gives a single
                // blended color, alpha included; any exception returns Gray.
                using (Bitmap b = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    g.DrawImage(imgToResize, 0, 0, 1, 1);

                    return b.GetPixel(0, 0);
                }
            }
            catch (Exception)
            {
                return System.Drawing.Color.Gray;
            }
        }

        internal static Color ColorImage(Image pImage_I, Color pColorDefault_I)
        {
            try
            {
                // The source is first copied into a new Bitmap and then reduced to one pixel; on
                // any exception the caller's default color is returned.
                Bitmap bm = new Bitmap(1, 1);
                Bitmap bit = new Bitmap(pImage_I);
                using (Graphics graph = Graphics.FromImage(bm))
                {
                    graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    graph.DrawImage(bit, new Rectangle(0, 0, 1, 1));
                }
                bit.Dispose();
                Color col = bm.GetPixel(0, 0);
                bm.Dispose();
                // Rebuilds the color from red, green and blue only, so the result is fully opaque
                // even for a transparent image.
                return Color.FromArgb(col.R, col.G, col.B);
            }
            catch
            {
                return pColorDefault_I;
            }
        }
        #endregion Couleur

        #region Com Ini
        // *****************************************************************
        // Ecrit une valeur dans un fichier .ini
        // pFile: 'nom de fichier INI avec chemin'
        // Section: Section dans laquelle écrire ( [section] )
        // Key:     Nom de la variable ou entrée
        // Value:   Valeur à mettre
        // *****************************************************************
        public static string IniReadValue(string pFile, string pSection, string pKey, string pDefault)
        {
            // The buffer holds 1024 characters, so longer values come back cut short, which limits
            // the "|"-joined lists stored through this method.
            StringBuilder s1 = new StringBuilder(1024);
            GetPrivateProfileString(pSection, pKey, pDefault, s1, 1024, pFile);
            // A missing key already yields the default from the API; this check also maps a key
            // present with an empty value to the default.
            if (s1.ToString() == "") return pDefault;
            return s1.ToString();
        }

        public static void IniWriteValue(string pFile, string Section, string Key, string Value)
        {
            // The API's result is discarded, so a failed write goes unnoticed.
            WritePrivateProfileString(Section, Key, Value, pFile);
        }
        #endregion
    }
}
