/*
 * Reads an animated PNG file chunk by chunk and groups the chunks into per-frame PNG objects that
 * can each be decoded into a Bitmap. APNG.Load first checks the eight-byte signature through
 * APNGHeader. It then keeps reading an APNGChunk, wraps it in a typed subclass chosen by its
 * four-character type, and appends it to a flat list until an IEND chunk arrives. Each fcTL chunk
 * opens a new frame that shares the last IHDR seen and the chunks (PLTE, tRNS...) read between it
 * and the first data, later IDAT or fdAT chunks fill that frame's data, and the final IEND is
 * shared by every frame. Utils supplies the byte reading and big-endian integer parsing the typed
 * chunks use to decode their fields.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

/// <summary>
/// Classe permettant de charger une image APNG (lecture seule)
/// </summary>
/// <remarks>
/// Ajouté à la classe pour gérer les APNG
/// </remarks>
/// 
namespace VallaFen {
    /// <summary>
    /// Helper class for handling uints within a ReadOnlyStream
    /// </summary>
    class Utils {
        /// <summary>
        /// Reads <paramref name="count"/> bytes from the provided stream.
        /// </summary>
        /// <param name="stream">
        /// The Stream to read from. Must be at least <paramref name="count"/> bytes from the current position
        /// </param>
        /// <param name="count">The number of bytes to read</param>
        /// <returns>The bytes read</returns>
        public static byte[] ReadStream(Stream stream, uint count) {
            // The length check runs only on seekable streams; a non-seekable stream goes straight
            // to the read. Example: Length 100, Position 95 and count 8 give 8 > 5, so
            // EndOfStreamException is thrown before any buffer is allocated.
            if (stream.CanSeek && count > stream.Length - stream.Position) {
                throw new EndOfStreamException(String.Format("Stream does not contain {0} more bytes", count));
            }
            byte[] data = new byte[count];
            stream.Read(data, 0, (int)count);
            return data;
        }

        /// <summary>
        /// Converts a byte array into an unsigned int.
        /// </summary>
        /// <param name="buffer">
        /// The byte array to read.
        /// </param>
        /// <param name="uintLengthInBytes">
        /// The number of bytes to convert (at most 4).
        /// </param>
        /// <returns>The integer value</returns>
        public static uint ParseUint(byte[] buffer, int uintLengthInBytes) {
            // The throwaway offset starts at zero, so this overload always parses from the start
            // of the buffer and discards the advanced offset.
            int temp = 0;
            return ParseUint(buffer, uintLengthInBytes, ref temp);
        }

        /// <summary>
        /// Converts a byte array into an unsigned int
        /// </summary>
        /// <param name="buffer">
        /// The byte array to read.
        /// </param>
        /// <param name="uintLengthInBytes">
        /// The number of bytes to convert (at most 4).
        /// </param>
        /// <param name="offset">
        /// The offset into the buffer array to start reading bytes from. When the method returns, this value contains the new offset in the array
        /// </param>
        /// <returns>The integer value</returns>
        public static uint ParseUint(byte[] buffer, int uintLengthInBytes, ref int offset) {
            uint retVal = 0;
            // Four bytes is the most a uint holds. A count of zero passes both checks, skips the
            // loop, returns 0 and leaves offset unchanged.
            if (uintLengthInBytes > 4) {
                throw new ArgumentException(String.Format("Function can only be used to parse up to {0} bytes from the buffer", 4));
            }
            if (buffer.Length - offset < uintLengthInBytes) {
                throw new ArgumentException(String.Format("buffer is not long enough to extract {0} bytes at offset {1}", uintLengthInBytes, offset));
            }
            // Bytes are big-endian: the loop walks from the last byte back to the first, shifting
            // each one 8 more bits left. Example: bytes 00 00 01 2C at offset 0 with length 4 give
            // 0x2C plus 0x01 shifted by 8, which is 300, and offset becomes 4.
            for (int i = (offset + uintLengthInBytes - 1), shift = 0; i >= offset; --i, ++shift) {
                retVal |= (uint)(buffer[i] << (8 * shift));
            }
            // Advancing offset lets consecutive calls decode adjacent fields, which is how every
            // ParseData method below walks its payload.
            offset = offset + uintLengthInBytes;
            return retVal;
        }
    }

    /// <summary>
    /// Class that represents the APNG file signature
    /// </summary>
    internal class APNGHeader {
        /// <summary>
        /// Read compares these bytes, in order, against the first eight bytes of the stream.
        /// </summary>
        static private byte[] expectedSignature = { 0x89, 80, 78, 71, 13, 10, 0x1a, 10 };

        /// <summary>
        /// Holds the eight bytes taken by the last Read; null before the first call.
        /// </summary>
        private byte[] signature;

        public APNGHeader() {
            this.signature = null;
        }

        /// <summary>
        /// Consumes exactly eight bytes from the current position whether or not they match, so
        /// chunk reading must start right after this call. Any mismatch throws
        /// ApplicationException.
        /// </summary>
        public void Read(Stream stream) {
            if (!stream.CanRead) {
                throw new ArgumentException("Stream is not readable");
            }

            signature = Utils.ReadStream(stream, 8);

            // ReadStream returns an array of the requested size, so the length branch only guards
            // the comparison loop.
            if (signature.Length == expectedSignature.Length) {
                for (int i = 0; i < expectedSignature.Length; i++) {
                    if (expectedSignature[i] != signature[i]) {
                        throw new ApplicationException("APNG signature not found.");
                    }
                }
            } else {
                throw new ApplicationException("APNG signature not found.");
            }
        }
    }

    /// <summary>
    /// Declares no fields or parsing of its own; Load wraps MEND chunks in it so they keep a typed
    /// entry in the chunk list.
    /// </summary>
    internal class MENDChunk : APNGChunk {
        public const string NAME = "MEND";

        public MENDChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }
    }

    internal class TERMChunk : APNGChunk {
        public const string NAME = "TERM";

        /// <summary>
        /// terminationAction is always set from the first byte; the other three fields stay 0 when
        /// the payload is a single byte.
        /// </summary>
        private uint terminationAction;
        private uint actionAfterTermination;
        private uint delay;
        private uint iterationMax;

        public TERMChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }

        /// <summary>
        /// The first byte is always read, so an empty payload throws ArgumentException at once. A
        /// longer payload must hold 10 bytes (1 + 1 + 4 + 4), because 2 to 9 bytes make ParseUint
        /// throw partway. Example: with 10 bytes the fields come from offsets 0, 1, 2 to 5 and 6 to
        /// 9.
        /// </summary>
        protected override void ParseData(byte[] chunkData) {
            int offset = 0;

            terminationAction = Utils.ParseUint(chunkData, 1, ref offset);

            if (chunkData.Length > 1) {
                actionAfterTermination = Utils.ParseUint(chunkData, 1, ref offset);
                delay = Utils.ParseUint(chunkData, 4, ref offset);
                iterationMax = Utils.ParseUint(chunkData, 4, ref offset);
            }
        }
    }

    /// <summary>
    /// Declares no fields or parsing of its own; the wrapper only gives the chunk a typed entry in
    /// the list.
    /// </summary>
    internal class BKGDChunk : APNGChunk {
        public const string NAME = "bKGD";

        public BKGDChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }
    }

    internal class BACKChunk : APNGChunk {
        public const string NAME = "BACK";

        /// <summary>
        /// The optional fields keep 0 when the payload is too short to reach them.
        /// </summary>
        private uint redBackground;
        private uint greenBackground;
        private uint blueBackground;
        private uint mandatoryBackground;
        private uint backgroundImageId;
        private uint backgroundTiling;

        public BACKChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }

        /// <summary>
        /// The three 2-byte colour values need 6 bytes; the rest depend on payload length. 7 bytes
        /// add the byte at offset 6, 9 bytes add the 2-byte value at offsets 7 and 8, and 10 bytes
        /// add the byte at offset 9. An 8-byte payload passes the length &gt; 7 test but lacks a
        /// second byte, so ParseUint throws ArgumentException.
        /// </summary>
        protected override void ParseData(byte[] chunkData) {
            int offset = 0;

            redBackground = Utils.ParseUint(chunkData, 2, ref offset);
            greenBackground = Utils.ParseUint(chunkData, 2, ref offset);
            blueBackground = Utils.ParseUint(chunkData, 2, ref offset);

            if (chunkData.Length > 6) {
                mandatoryBackground = Utils.ParseUint(chunkData, 1, ref offset);
            }

            if (chunkData.Length > 7) {
                backgroundImageId = Utils.ParseUint(chunkData, 2, ref offset);
            }

            if (chunkData.Length > 9) {
                backgroundTiling = Utils.ParseUint(chunkData, 1, ref offset);
            }
        }
    }

    /// <summary>
    /// Specialised chunk that represents the IHDR chunk
    /// </summary>
    internal class IHDRChunk : APNGChunk {
        public const string NAME = "IHDR";

        private uint width;
        private uint height;
        private uint bitDepth;
        private uint colorType;
        private uint compressionMethod;
        private uint filterMethod;
        private uint interlaceMethod;

       /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="chunk">The <c>APNGChunk</c> that contains the header data</param>
        public IHDRChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }

        /// <summary>
        /// Fixed 13-byte layout: two 4-byte big-endian values followed by five single bytes. A
        /// shorter payload throws ArgumentException at the first field that does not fit.
        /// </summary>
        protected override void ParseData(byte[] chunkData) {
            int offset = 0;

            width = Utils.ParseUint(chunkData, 4, ref offset);
            height = Utils.ParseUint(chunkData, 4, ref offset);
            bitDepth = Utils.ParseUint(chunkData, 1, ref offset);
            colorType = Utils.ParseUint(chunkData, 1, ref offset);
            compressionMethod = Utils.ParseUint(chunkData, 1, ref offset);
            filterMethod = Utils.ParseUint(chunkData, 1, ref offset);
            interlaceMethod = Utils.ParseUint(chunkData, 1, ref offset);
        }
    }

    /// <summary>
    /// Specialised chunk that represents the fcTL chunk
    /// </summary>
    internal class fcTLChunk : APNGChunk {
        public const string NAME = "fcTL";

       /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="chunk">The <c>APNGChunk</c> that contains the fcTL data</param>
        public fcTLChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }

        /// <summary>
        /// Indicates whether fcTLChunk contains actual image data
        /// </summary>
        /// <remarks> 
        /// Some encoders don't use the first fcTL chunk, so this function checks
        /// whether fcTLChunk contains image data.
        /// </remarks>
        public bool IsEmpty() {
            // Tests the length reported by the base chunk, not its content; only a zero-length
            // chunk counts as empty.
            return this.ChunkLength == 0;
        }
    }

    /// <summary>
    /// Specialised chunk that represents the IEND chunk
    /// </summary>
    internal class IENDChunk : APNGChunk {
        public const string NAME = "IEND";

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="chunk">The <c>APNGChunk</c> that contains the IEND data</param>
        public IENDChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }
    }

    /// <summary>
    /// Specialised chunk that represents the IDAT chunk
    /// </summary>
    internal class IDATChunk : APNGChunk {
        public const string NAME = "IDAT";

       /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="chunk">The <c>APNGChunk</c> that contains the IDAT data</param>
        public IDATChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }
    }

    /// <summary>
    /// Specialised chunk that represents the fdAT chunk
    /// </summary>
    internal class fdATChunk : APNGChunk {
        public const string NAME = "fdAT";

       /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="chunk">The <c>APNGChunk</c> that contains the fdAT data</param>
        public fdATChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }
    }

    /// <summary>
    /// Specialised chunk that represents the acTL chunk (Not part of spec)
    /// </summary>
    internal class acTLChunk : APNGChunk {
        public const string NAME = "acTL";

        /// <summary>
        /// Both fields stay 0 until ParseData fills them from the first eight bytes of the payload.
        /// </summary>
        private uint frameWidth;
        private uint frameHeight;

       /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="chunk">The <c>APNGChunk</c> that contains the header data</param>
        public acTLChunk(APNGChunk chunk)
            : base(chunk, NAME) {
        }

       /// <summary>
        /// The frame width defined in the acTL chunk
        /// </summary>
        public uint FrameWidth {
            get { return this.frameWidth; }
        }

       /// <summary>
        /// The frame height defined in the acTL chunk
        /// </summary>
        public uint FrameHeight {
            get { return this.frameHeight; }
        }

        /// <summary>
        /// Parses the data in the chunkData array
        /// </summary>
        /// <param name="chunkData">
        /// The byte array to parse from (will not be modified)
        /// </param>
        protected override void ParseData(byte[] chunkData) {
            int offset = 0;

            // Reads two consecutive 4-byte big-endian values from offsets 0 to 3 and 4 to 7; bytes
            // after offset 7 are ignored.
            frameWidth = Utils.ParseUint(chunkData, 4, ref offset);
            frameHeight = Utils.ParseUint(chunkData, 4, ref offset);
        }
    }

    /// <summary>
    /// Class that represents the APNG file structure
    /// </summary>
    /// <remarks>
    /// This class is not complete as it does not include the delay.
    /// </remarks>
    public class APNG {
        // This list holds the flat list of all chunks
        private List<APNGChunk> chunks;
        
        // This list holds a convenient representation of each internal PNG
        private List<PNG> pngs;

        // This is the only animation chunk in the file
        private acTLChunk headerChunk = null;
        // Common IHDR chunk
        private IHDRChunk ihdrChunk;

        /// <summary>
        /// Total number of PNG image in current animation
        /// </summary>
        public int NumEmbeddedPNG {
            // Load must run first, because pngs is only created there.
            get { return this.pngs.Count; }
        }

        /// <summary>
        /// Each access decodes a new Bitmap through ToBitmap; nothing is cached here.
        /// </summary>
        public Bitmap this[int Index] {
            get {
                return ToBitmap(Index);
            }
        }

        public Bitmap ToBitmap(int index) {
            // Example: with 3 frames, index 3 throws ArgumentException reporting the range 0 to 2.
            if (index >= NumEmbeddedPNG) {
                throw new ArgumentException(String.Format("Embedded PNG index must be between 0 and {0}", NumEmbeddedPNG - 1));
            }
            // Bitmap.FromStream decodes whatever stream the frame's PNG object produces and
            // returns an Image, which is cast here to Bitmap.
            return (Bitmap)Bitmap.FromStream(pngs[index].ToStream());
        }

        /// <summary>
        /// Lists each chunk type on its own line in file order; an fdAT chunk attached to a frame
        /// shows as IDAT because Load renames it.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            foreach (APNGChunk chunk in chunks) {
                sb.AppendLine(chunk.ChunkType);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Read a specified APNG image
        /// </summary>
        /// <param name="filename">
        /// The file to load an APNG from.
        /// </param>
        public void Load(string filename) {
            // Both lists are recreated and the acTL and IHDR forgotten on every call, so a second
            // Load replaces the previous frames instead of appending to them.
            chunks = new List<APNGChunk>();
            pngs = new List<PNG>();
            headerChunk = null;
            ihdrChunk = null;
            
            FileStream apngStream = File.OpenRead(filename);
            APNGHeader apngHeader = new APNGHeader();
            try {
                // This must come before any chunk is read, since chunks start right after the
                // eight signature bytes. On failure the stream is closed and the exception is
                // rethrown.
                apngHeader.Read(apngStream);
            } catch (Exception) {
                apngStream.Close();
                throw;
            }

            APNGChunk apngChunk = null;
            // png is the frame being filled. It stays null until the first fcTL chunk, so data
            // chunks read before that are kept only in the flat list.
            PNG png = null;
            // Chunks of no known type read before the first data (PLTE, tRNS...), shared by every frame.
            List<APNGChunk> ancillaryChunks = new List<APNGChunk>();

            do {
                // A fresh base chunk is read each pass and replaced below by a typed wrapper when
                // its type is recognised. Unknown types are kept as plain APNGChunk. A read or
                // parse failure closes the stream before rethrowing.
                apngChunk = new APNGChunk();
                try {
                    apngChunk.Read(apngStream);

                    switch (apngChunk.ChunkType) {
                        case acTLChunk.NAME:
                            // A second acTL aborts the load with ApplicationException.
                            if (headerChunk != null) {
                                throw new ApplicationException(String.Format("Only one chunk of type {0} is allowed", apngChunk.ChunkType));
                            }
                            // headerChunk and the list entry are the same acTLChunk instance.
                            headerChunk = new acTLChunk(apngChunk);
                            apngChunk = headerChunk;
                            break;
                        case MENDChunk.NAME:
                            apngChunk = new MENDChunk(apngChunk);
                            break;
                        case TERMChunk.NAME:
                            apngChunk = new TERMChunk(apngChunk);
                            break;
                        case BACKChunk.NAME:
                            apngChunk = new BACKChunk(apngChunk);
                            break;
                        case BKGDChunk.NAME:
                            apngChunk = new BKGDChunk(apngChunk);
                            break;
                        case fcTLChunk.NAME:
                            apngChunk = new fcTLChunk(apngChunk);
                            // Each fcTL starts a new frame tied to the most recent IHDR; if no IHDR
                            // has been read yet, that frame's IHDR is null. Example: chunks IHDR,
                            // acTL, fcTL, IDAT, fcTL, fdAT, IEND yield two frames, the first holding
                            // the IDAT and the second the fdAT.
                            png = new PNG();
                            png.FCTL = (fcTLChunk)apngChunk;
                            png.IHDR = this.ihdrChunk;
                            png.Ancillary = ancillaryChunks;
                            pngs.Add(png);
                            break;
                        case IHDRChunk.NAME:
                            apngChunk = new IHDRChunk(apngChunk);
                            ihdrChunk = (IHDRChunk)apngChunk;
                            break;
                        case IDATChunk.NAME:
                            apngChunk = new IDATChunk(apngChunk);
                            // A frame's data may span several chunks, kept in order.
                            if (png != null) {
                                png.IDAT.Add((IDATChunk)apngChunk);
                            }
                            break;
                        case fdATChunk.NAME:
                            // fdAT chunks are very similar to an IDAT chunk, only with a sequence number at the beginning
                            apngChunk = new fdATChunk(apngChunk);
                            if (png != null) {
                                // Renaming the type lets the frame treat the fdAT payload as IDAT. The
                                // renamed fdATChunk instance is also the one added to the flat list,
                                // so its ChunkType reads IDAT there.
                                apngChunk.ChunkType = IDATChunk.NAME;
                                png.IDAT.Add(new IDATChunk(apngChunk));
                            }
                            break;
                        case IENDChunk.NAME:
                            apngChunk = new IENDChunk(apngChunk);
                            // Every frame created so far shares this one IEND instance; no chunk is
                            // read after it because the loop condition stops on IEND.
                            for (int i = 0; i < pngs.Count; i++) {
                                pngs[i].IEND = (IENDChunk)apngChunk;
                            }
                            break;
                        default:
                            if (ihdrChunk != null && !chunks.Exists(c => c.ChunkType == IDATChunk.NAME)) {
                                ancillaryChunks.Add(apngChunk);
                            }
                            break;
                    }
                } catch (Exception) {
                    apngStream.Close();
                    throw;
                }
                // Every chunk, recognised or not, is appended in file order before the loop test.
                chunks.Add(apngChunk);
            } while (apngChunk.ChunkType != IENDChunk.NAME);

            // Only reached after an IEND chunk has been read and stored.
            apngStream.Close();
        }
    }
}
