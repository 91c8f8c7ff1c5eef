/*
 * A PictureBox that asks for high-quality interpolation only when the control is wider than its
 * image, and always sets half-pixel offset before the base class paints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LireBD
{
    class PictureBoxExt : PictureBox
    {
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (Image != null && this.Width > Image.Width)
            {
                pe.Graphics.InterpolationMode = InterpolationMode.High;
            }
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            base.OnPaint(pe);
        }
    }
}
