/*
 * One chunk of a PNG or APNG file: a 4-byte big-endian data length, a 4-character type, the data
 * and a 4-byte CRC. The typed chunks of APNGReader.cs copy a chunk read here and parse its data;
 * WriteTo writes a chunk back out with a CRC computed over its type and data.
 */
using System;
using System.IO;
using System.Text;

namespace VallaFen {
    /// <summary>
    /// Chunk générique d'un fichier PNG/APNG
    /// </summary>
    internal class APNGChunk {
        private static uint[] crcTable;

        private uint chunkLength;
        private string chunkType;
        private byte[] chunkData;

        public APNGChunk() {
        }

        public APNGChunk(string type, byte[] data) {
            chunkType = type;
            chunkData = data;
            chunkLength = (uint)data.Length;
        }

        /// <summary>
        /// Copies <paramref name="chunk"/>, which must be of type <paramref name="expectedType"/>,
        /// and hands its data to ParseData. The sequence number that opens an fdAT chunk is left
        /// out, so that the data can stand in an IDAT chunk.
        /// </summary>
        public APNGChunk(APNGChunk chunk, string expectedType) {
            if (chunk.ChunkType != expectedType) {
                throw new ArgumentException(String.Format("Chunk of type {0} expected, {1} found", expectedType, chunk.ChunkType));
            }
            chunkType = chunk.chunkType;
            chunkData = chunk.chunkData;
            if (expectedType == fdATChunk.NAME) {
                chunkData = new byte[chunk.chunkData.Length - 4];
                Array.Copy(chunk.chunkData, 4, chunkData, 0, chunkData.Length);
            }
            chunkLength = (uint)chunkData.Length;
            ParseData(chunkData);
        }

        public string ChunkType {
            get { return chunkType; }
            set { chunkType = value; }
        }

        public uint ChunkLength {
            get { return chunkLength; }
        }

        public byte[] ChunkData {
            get { return chunkData; }
        }

        /// <summary>
        /// Reads one chunk from the current position of <paramref name="stream"/>.
        /// </summary>
        public void Read(Stream stream) {
            chunkLength = Utils.ParseUint(Utils.ReadStream(stream, 4), 4);
            chunkType = Encoding.ASCII.GetString(Utils.ReadStream(stream, 4));
            chunkData = Utils.ReadStream(stream, chunkLength);
            Utils.ReadStream(stream, 4);
        }

        /// <summary>
        /// Writes the chunk, with its CRC, at the current position of <paramref name="stream"/>.
        /// </summary>
        public void WriteTo(Stream stream) {
            byte[] typeBytes = Encoding.ASCII.GetBytes(chunkType);
            WriteUint(stream, (uint)chunkData.Length);
            stream.Write(typeBytes, 0, 4);
            stream.Write(chunkData, 0, chunkData.Length);
            WriteUint(stream, Crc(Crc(0xFFFFFFFF, typeBytes), chunkData) ^ 0xFFFFFFFF);
        }

        protected virtual void ParseData(byte[] chunkData) {
        }

        private static void WriteUint(Stream stream, uint value) {
            stream.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }

        private static uint Crc(uint crc, byte[] data) {
            if (crcTable == null) {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++) {
                    uint c = n;
                    for (int k = 0; k < 8; k++) {
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                crcTable = table;
            }
            foreach (byte b in data) {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }
    }
}
