/*
 * One frame of an APNG as a plain PNG: the shared IHDR, the frame's fcTL and IDAT, and the shared
 * IEND. ToStream writes them out as a whole PNG file that Bitmap.FromStream can decode.
 */
using System.IO;

namespace VallaFen {
    /// <summary>
    /// Image PNG contenue dans une animation APNG
    /// </summary>
    internal class PNG {
        private static byte[] signature = { 0x89, 80, 78, 71, 13, 10, 0x1a, 10 };

        public IHDRChunk IHDR { get; set; }

        public fcTLChunk FCTL { get; set; }

        public IDATChunk IDAT { get; set; }

        public IENDChunk IEND { get; set; }

        public Stream ToStream() {
            MemoryStream stream = new MemoryStream();
            stream.Write(signature, 0, signature.Length);
            IHDR.WriteTo(stream);
            IDAT.WriteTo(stream);
            IEND.WriteTo(stream);
            stream.Position = 0;
            return stream;
        }
    }
}
