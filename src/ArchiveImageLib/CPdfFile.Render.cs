using System;
using System.Drawing;
using System.IO;
using MupdfSharp;

namespace ArchiveImageLib
{
    public partial class CPdfFile
    {
        //******************************************************
        /// <summary>
        /// Dessine la page a dpi / DPI_REF fois la taille de ses limites
        /// </summary>
        /// <param name="rotate">En degrés, hors de 0..360 : pas de rotation</param>
        //******************************************************
        private static Bitmap RenderPage(IntPtr context, IntPtr document, IntPtr page, MupdfSharp.Rectangle pageBound, int dpi, int rotate)
        {
            if (rotate < 0 || rotate > 360)
                rotate = 0;
            byte[] png = NativeMethodsPdf.DrawPage(context, page, dpi / DPI_REF, rotate);
            return new Bitmap(new MemoryStream(png));
        }
    }
}
