using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace ArchiveImageLib
{
    /// <summary>
    /// Classe de gestion commune.
    /// </summary>
    public class CUtil
    {
        #region Constante

        public const string FORMAT_IMAGE = "*.BMP;*.JPG;*.JPEG;*.GIF;*.PNG";
        public const string FORMAT_ARCHIVE_ZIP = "*.ZIP;*.CBZ";
        public const string FORMAT_ARCHIVE_RAR = "*.RAR;*.CBR";
        public const string FORMAT_ARCHIVE_PDF = "*.PDF";

        #endregion
        #region Partie statique

        //********************************************************************
        /// <summary>
        /// Est-ce que le fichier passé est une image
        /// d'un format connu?
        /// </summary>
        /// <param name="pFile_E"></param>
        /// <returns></returns>
        //********************************************************************
        public static bool FileIsImage(string pFile_E)
        {
            if (pFile_E.LastIndexOf(".") > 0)
            {
                if (Path.GetExtension(pFile_E.ToUpper()) != "")
                {
                    // Il y a une extension de fichier valide 
                    // elle est dans la chaine de formats images ?
                    if ((CUtil.FORMAT_IMAGE + ";").Contains("*" + Path.GetExtension(pFile_E.ToUpper()) + ";"))
                    {
                        return (true);
                    }
                }
            }
            return (false);
        }

        //********************************************************************
        /// <summary>
        /// Est-ce que le fichier passé est un fichier
        /// d'archive ZIP d'un format connu?
        /// </summary>
        /// <param name="pFile_E"></param>
        /// <returns></returns>
        //********************************************************************
        public static bool FileIsArchiveZip(string pFile_E)
        {
            if (pFile_E.LastIndexOf(".") > 0)
            {
                if (Path.GetExtension(pFile_E.ToUpper()) != "")
                {
                    // Il y a une extension de fichier valide 
                    // elle est dans la chaine de formats archive ZIP ?
                    if ((CUtil.FORMAT_ARCHIVE_ZIP + ";").Contains("*" + Path.GetExtension(pFile_E.ToUpper()) + ";"))
                    {
                        return (true);
                    }
                }
            }
            return (false);
        }

        //********************************************************************
        /// <summary>
        /// Est-ce que le fichier passé est un fichier
        /// d'archive RAR d'un format connu?
        /// </summary>
        /// <param name="pFile_E"></param>
        /// <returns></returns>
        //********************************************************************
        public static bool FileIsArchiveRar(string pFile_E)
        {
            try
            {
                // On teste si UnRar.dll est présent
                CUnRar.RARGetDllVersion();
            }
            catch (Exception)
            {
                // La dll n'est pas présente
                return (false);
            }
            if ((pFile_E.LastIndexOf(".") > 0) && (Path.GetExtension(pFile_E) != ""))
            {
                // Il y a une extension de fichier
                if ((CUtil.FORMAT_ARCHIVE_RAR + ";").Contains("*" + Path.GetExtension(pFile_E.ToUpper()) + ";"))
                {
                    return (true);
                }
            }
            return (false);
        }

        //********************************************************************
        /// <summary>
        /// Est-ce que le fichier passé est un fichier
        /// d'archive PDF d'un format connu?
        /// </summary>
        /// <param name="pFile_E"></param>
        /// <returns></returns>
        //********************************************************************
        public static bool FileIsArchivePdf(string pFile_E)
        {
            if ((CPdfFile.VersionPdf) && (pFile_E.LastIndexOf(".") > 0) && (Path.GetExtension(pFile_E) != ""))
            {
                // Il y a une extension de fichier et la dll PDF  est installée
                if ((CUtil.FORMAT_ARCHIVE_PDF + ";").Contains("*" + Path.GetExtension(pFile_E.ToUpper()) + ";"))
                {
                    return (true);
                }
            }
            return (false);
        }

        //********************************************************************
        /// <summary>
        /// Est-ce que le fichier passé est une archive ZIP ou RAR 
        /// d'un format connu?
        /// </summary>
        /// <param name="pFile_E"></param>
        /// <returns></returns>
        //********************************************************************
        public static bool FileIsArchive(string pFile_E)
        {
            return (FileIsArchiveZip(pFile_E) || FileIsArchiveRar(pFile_E));
        }

        //********************************************************************
        /// <summary>
        /// Est-ce que le fichier passé est une image, un ZIP ou un RAR 
        /// d'un format connu?
        /// </summary>
        /// <param name="pFile_E"></param>
        /// <returns></returns>
        //********************************************************************
        public static bool FileIsCompatible(string pFile_E)
        {
            return (FileIsImage(pFile_E) || FileIsArchiveZip(pFile_E) || FileIsArchiveRar(pFile_E));
        }

        //**********************************************
        /// <summary>
        /// Update les date,heures sous windows
        /// </summary>
        ///<param name="pFileSrc" > fichier source des dates et heures</param>
        ///<param name="pFileDest" > fichier destination des dates et heures</param>
        //**********************************************
        public static bool updateDateFile(string pFileSrc, string pFileDest)
        {
            try
            {
                File.SetCreationTime(pFileDest, File.GetCreationTime(pFileSrc));
                File.SetCreationTimeUtc(pFileDest, File.GetCreationTimeUtc(pFileSrc));

                File.SetLastAccessTime(pFileDest, File.GetLastAccessTime(pFileSrc));
                File.SetLastAccessTimeUtc(pFileDest, File.GetLastAccessTimeUtc(pFileSrc));

                File.SetLastWriteTime(pFileDest, File.GetLastWriteTime(pFileSrc));
                File.SetLastWriteTimeUtc(pFileDest, File.GetLastWriteTimeUtc(pFileSrc));
                return (true);
            }
            catch
            {
                // Impossible de fusionner les modification
                // le fichier original est dans un format non compatible
                return (false);
            }
        }


        public static bool FileExistsInDir(string pDir_E)
        {
            try
            {
                DirectoryInfo _di = new DirectoryInfo(pDir_E);

                // On teste si le dossier contient un fichier compatible
                if (_di.Exists)
                {
                    FileInfo[] _fiArray;

                    _fiArray = _di.GetFiles();
                    foreach (var item in _fiArray)
                    {
                        if (CUtil.FileIsCompatible(item.Name))
                        {
                            return (true);
                        }
                    }
                }
                return (false);
            }
            catch
            {

                return (false);
            }
        }

        #endregion
        #region Partie statique Image


        public static bool FreeImageAvailable
        {
            get
            {
                try
                {
                   if (FreeImageAPI.FreeImage.GetVersion() != null)
                        return true;
                   else return false;
                }
                catch
                {
                    return false;
                }
            }
        }
        //********************************************************************
        /// <summary>
        /// Charge une image à partir d'un flux
        /// </summary>
        /// <param name="pBuffer">Flux de l'image</param>
        /// <param name="pExt">Extension du fichier</param>
        /// <param name="pFreeImage">Utiliser FreeImage si disponible</param>
        /// <returns>Une image valide</returns>
        //********************************************************************
        public static System.Drawing.Image LoadImage(Stream pBuffer, string pExt, bool pFreeImage = false)
        {
            System.Drawing.Image rtn = null;
            if (pFreeImage && FreeImageAvailable)
            {
                try
                {
                    FreeImageAPI.FIBITMAP dib = new FreeImageAPI.FIBITMAP();
                    FreeImageAPI.FREE_IMAGE_FORMAT fif = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_JPEG;
                    if (pExt.ToLower().EndsWith("png"))
                        fif = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_PNG;
                    dib = FreeImageAPI.FreeImage.LoadFromStream(pBuffer, FreeImageAPI.FREE_IMAGE_LOAD_FLAGS.DEFAULT, ref fif);
                    if (FreeImageAPI.FreeImage.GetPixelFormat(dib) == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
                        dib = FreeImageAPI.FreeImage.ConvertTo24Bits(dib);

                    Bitmap image = FreeImageAPI.FreeImage.GetBitmap(dib);
                    if (!dib.IsNull) FreeImageAPI.FreeImage.Unload(dib);
                    dib.SetNull();
                    rtn = image;

                }
                catch (Exception)
                {
                }
            }
            if (rtn == null)
            {
                rtn = Image.FromStream((MemoryStream)pBuffer);
                // Permet de faire des conversions d'images dans des formats acceptés(affichés sans need d'un traitement special en amont)
                if (rtn.PixelFormat == PixelFormat.Format8bppIndexed)
                {
                    Bitmap source2 = new Bitmap(rtn.Width, rtn.Height, PixelFormat.Format24bppRgb);
                    source2.SetResolution(rtn.HorizontalResolution, rtn.VerticalResolution);

                    using (Graphics g = Graphics.FromImage(source2))
                    {
                        g.PageUnit = GraphicsUnit.Pixel;
                        g.DrawImageUnscaled(rtn, 0, 0, source2.Width, source2.Height);
                    }
                    rtn.Dispose();
                    rtn = source2;
                }
            }
            return (rtn);
        }

        public static Image LoadImage(string pFilename, bool pFreeImage = true)
        {
            Image rtn = null;
            if (pFreeImage && FreeImageAvailable)
            {
                try
                {
                    FreeImageAPI.FIBITMAP dib = new FreeImageAPI.FIBITMAP();
                    if (pFilename.ToLower().EndsWith("png"))
                        dib = FreeImageAPI.FreeImage.Load(FreeImageAPI.FREE_IMAGE_FORMAT.FIF_PNG, pFilename, FreeImageAPI.FREE_IMAGE_LOAD_FLAGS.DEFAULT);
                    else
                        dib = FreeImageAPI.FreeImage.Load(FreeImageAPI.FREE_IMAGE_FORMAT.FIF_JPEG, pFilename, FreeImageAPI.FREE_IMAGE_LOAD_FLAGS.DEFAULT);

                    if (FreeImageAPI.FreeImage.GetPixelFormat(dib) == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
                        dib = FreeImageAPI.FreeImage.ConvertTo24Bits(dib);
                    Bitmap image = FreeImageAPI.FreeImage.GetBitmap(dib);
                    if (!dib.IsNull) FreeImageAPI.FreeImage.Unload(dib);
                    dib.SetNull();

                    rtn = image;
                }
                catch (Exception)
                {
                }
            }
            if (rtn == null)
            {
                rtn = new Bitmap(pFilename);

                // Permet de faire des conversions d'images dans des formats acceptés(affichés sans need d'un traitement special en amont)
                if (rtn.PixelFormat == PixelFormat.Format8bppIndexed)
                {
                    Bitmap source2 = new Bitmap(rtn.Width, rtn.Height, PixelFormat.Format24bppRgb);
                    source2.SetResolution(rtn.HorizontalResolution, rtn.VerticalResolution);

                    using (Graphics g = Graphics.FromImage(source2))
                    {
                        g.PageUnit = GraphicsUnit.Pixel;
                        g.DrawImageUnscaled(rtn, 0, 0, source2.Width, source2.Height);
                    }
                    rtn.Dispose();
                    rtn = source2;
                }
            }
            return (rtn);
        }

        //********************************************************************
        /// <summary>
        /// Construit une image en mémoire en niveaux de gris
        /// à partir des données brutes
        /// </summary>
        /// <param name="DATA">Données brutes (un octet par pixel).</param>
        /// <param name="width">Largeur de l'image</param>
        /// <param name="height">Hauteur de l'image</param>
        /// <returns>Une image des données passé"</returns>
        //********************************************************************
        public static Bitmap Convert2Bitmap(Byte[] DATA, Int32 width, Int32 height)
        {
            Bitmap Bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);

            Bitmap IndBmp = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            ColorPalette GreyPalette = IndBmp.Palette;
            for (Int32 y = 0; y < 256; y++)
            {
                GreyPalette.Entries[y] = Color.FromArgb(255, y, y, y);
            }
            IndBmp.Palette = GreyPalette;
            IndBmp.Dispose();

            for (Int32 y = 0; y < height; ++y)
            {
                for (Int32 x = 0; x < width; ++x)
                {
                    Int32 Index = DATA[x + (y * width)];
                    Color pc = GreyPalette.Entries[Index];
                    Bmp.SetPixel(x, y, pc);
                }
            }
            return Bmp;
        }

        //******************************************************
        //
        //******************************************************
        public static byte[] GetRawImage(string filename)
        {
            FileStream fstream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            BinaryReader binReader = new BinaryReader(fstream);
            byte[] DATA = binReader.ReadBytes((int)binReader.BaseStream.Length);
            binReader.Close();
            return (DATA);
        }

        //******************************************************
        //
        //******************************************************
        public static Bitmap GrayBMP(Byte[] bt, Int32 width, Int32 height)
        {
            Bitmap bmp = new Bitmap(width, height);

            for (Int32 i = 0; i < height; i++)
                for (Int32 j = 0; j < width; j++)
                {
                    Int32 color = bt[j + i * width];
                    bmp.SetPixel(j, i, Color.FromArgb(color, color, color));
                }

            return (bmp);
        }
        public static string GetColorsCountFromImage(Image pImage, bool pShort = false)
        {
            switch (pImage.PixelFormat)
            {
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb555:
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb565:
                case System.Drawing.Imaging.PixelFormat.Format16bppArgb1555:
                case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
                    if (pShort)
                        return ("16 bits (color)");
                    else
                        return ("16 bits (65536 colors)");
                case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                    if (pShort)
                        return ("1 bit (B&W)");
                    else
                        return ("1 bit (Black & White)");
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    if (pShort)
                        return ("24 bits");
                    else
                        return ("24 bits (True Colors)");
                case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                    if (pShort)
                        return ("32 bits");
                    else
                        return ("32 bits (Alpha Channel)");
                case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                    if (pShort)
                        return ("4 bits");
                    else
                        return ("4 bits (16 colors)");
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    if (pShort)
                        return ("8 bits");
                    else
                        return ("8 bits (256 colors)");
            }
            return (string.Empty);
        }
        public static Bitmap bmp_convert(System.Drawing.Image pic)
        {
            Bitmap bmp = new Bitmap(pic);
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            BitmapData SourceData = bmp.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);



            bmp.UnlockBits(SourceData);
            return bmp;
        }
        #endregion
    }

}
