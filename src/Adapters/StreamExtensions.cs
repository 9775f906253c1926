namespace CookieSpy.Client.Adapters {
    using System;
    using System.IO;
    using System.Text;
    using Client.Helpers;
    using Common.Helpers;

    static class StreamExtensions {
        /// <summary>
        /// Reads a 2-bytes signed integer from the current stream.
        /// </summary>
        public static int ReadInt16(this Stream stream) {
            var buffer = new byte[2];
            if (buffer.Length == stream.Read(buffer, 0, buffer.Length)) {
                return BigEndianBitUtils.ToInt16(buffer, 0);
            }

            throw new EndOfFileException();
        }

        /// <summary>
        /// Reads a 2-bytes unsigned integer from the current stream.
        /// </summary>
        public static UInt16 ReadUInt16(this Stream stream) {
            var buffer = new byte[2];
            if (buffer.Length == stream.Read(buffer, 0, buffer.Length)) {
                return BigEndianBitUtils.ToUInt16(buffer, 0);
            }

            throw new EndOfFileException();
        }

        /// <summary>
        /// Reads a 4-bytes unsigned integer from the current stream.
        /// </summary>
        public static UInt32 ReadUInt32(this Stream stream) {
            var buffer = new byte[4];
            if (buffer.Length == stream.Read(buffer, 0, buffer.Length)) {
                return BigEndianBitUtils.ToUInt32(buffer, 0);
            }

            throw new EndOfFileException();
        }

        /// <summary>
        /// Writes a 4-bytes unsigned integer into the current stream.
        /// </summary>
        public static void WriteUInt32(this Stream stream, UInt32 value) {
            var buffer = BigEndianBitUtils.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Writes a 2-bytes unsigned integer into the current stream.
        /// </summary>
        public static void WriteUInt16(this Stream stream, UInt16 value) {
            var buffer = BigEndianBitUtils.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Reads a 4-bytes signed integer from the current stream.
        /// </summary>
        public static int ReadInt32(this Stream stream) {
            var buffer = new byte[4];
            if (buffer.Length == stream.Read(buffer, 0, buffer.Length)) {
                return BigEndianBitUtils.ToInt32(buffer, 0);
            }

            throw new EndOfFileException();
        }

        /// <summary>
        /// Reads a tag id from the current stream.
        /// Variable size support.
        /// </summary>
        public static uint ReadTagID(this Stream stream, uint idtag_length) {
            var tagIDBytes = new byte[4];
            var count = (int)idtag_length;

            if (count == stream.Read(tagIDBytes, 0, count)) {
                switch (idtag_length) {
                    // 1-byte Tag Id
                    case 1:
                        return BigEndianBitUtils.ToInt8(tagIDBytes, 0);
                    // 2-bytes Tag Id
                    case 2:
                        return BigEndianBitUtils.ToUInt16(tagIDBytes, 0);
                    case 3:
                        throw new NotImplementedException();
                    // 4-bytes Tag Id
                    case 4:
                        return BigEndianBitUtils.ToUInt32(tagIDBytes, 0);
                }
            }

            throw new EndOfFileException();
        }

        /// <summary>
        /// Writes a tag id into the current stream.
        /// Variable size support.
        /// </summary>
        public static void WriteTagId(this Stream stream, UInt32 tagId, UInt32 idtag_length) {
            byte[] tagBytes = new byte[0];
            switch (idtag_length) {
                // 1-byte Tag Id
                case 1:
                    tagBytes = BigEndianBitUtils.GetBytes((byte)tagId);
                    break;
                // 2-bytes Tag Id
                case 2:
                    tagBytes = BigEndianBitUtils.GetBytes((UInt16)tagId);
                    break;
                case 3:
                    throw new NotImplementedException();
                // 4-bytes Tag Id
                case 4:
                    tagBytes = BigEndianBitUtils.GetBytes(tagId);
                    break;
            }

            stream.Write(tagBytes, 0, tagBytes.Length);
        }

        public static uint ReadPayloadLength(this Stream stream, uint length_length) {
            var payloadLengthBytes = new byte[4];
            var count = (int)length_length;

            if (count == stream.Read(payloadLengthBytes, 0, count)) {
                switch (length_length) {
                    // 1-byte Length Id
                    case 1:
                        return BigEndianBitUtils.ToInt8(payloadLengthBytes, 0);
                    // 2-bytes Length Id
                    case 2:
                        return BigEndianBitUtils.ToUInt16(payloadLengthBytes, 0);
                    case 3:
                        throw new NotImplementedException();
                    // 4-bytes Length Id
                    case 4:
                        return BigEndianBitUtils.ToUInt32(payloadLengthBytes, 0);
                }
            }

            throw new EndOfFileException();
        }

        /// <summary>
        /// Writes the length of the payload into the current stream.
        /// 
        /// Variable size support.
        /// </summary>
        public static void WritePayloadLength(this Stream stream, UInt32 value, UInt32 length_length) {
            byte[] payloadLengthBytes = new byte[0];
            switch (length_length) {
                // 1-byte Length Id
                case 1:
                    payloadLengthBytes = BigEndianBitUtils.GetBytes((byte)value);
                    break;
                // 2-bytes Length Id
                case 2:
                    payloadLengthBytes = BigEndianBitUtils.GetBytes((UInt16)value);
                    break;
                // 3-bytes length Id
                case 3:
                    throw new NotImplementedException();
                // 4-bytes Length Id
                case 4:
                    payloadLengthBytes = BigEndianBitUtils.GetBytes(value);
                    break;
            }

            stream.Write(payloadLengthBytes, 0, payloadLengthBytes.Length);
        }

        /// <summary>
        /// Reads a string from the current stream.
        /// </summary>
        public static string ReadString(this Stream stream) {
            var length = ReadInt16(stream);
            byte[] buffer = new byte[length];
            if (length == stream.Read(buffer, 0, length)) {
                return new string(Encoding.ASCII.GetChars(buffer));
            }

            throw new EndOfFileException();
        }

        /// <summary>
        /// Reads a Date from the current stream.
        /// </summary>
        public static DateTime ReadDate(this Stream stream) {
            var length = ReadUInt16(stream);
            var buffer = new byte[length];
            if (length == stream.Read(buffer, 0, length)) {
                ulong uintData;
                switch (length) {
                    // Char (the date is not accurate)
                    case 1:
                        uintData = BigEndianBitUtils.ToInt8(buffer, 0);
                        break;
                    // Signed Short (the date is not accurate)
                    case 2:
                        uintData = BigEndianBitUtils.ToUInt16(buffer, 0);
                        break;
                    case 3:
                        throw new NotImplementedException("3 bytes");
                    // The date is accurate.
                    case 4:
                        uintData = BigEndianBitUtils.ToUInt32(buffer, 0);
                        break;
                    case 8:
                        uintData = BigEndianBitUtils.ToUInt64(buffer, 0);
                        break;
                    default:
                        throw new NotImplementedException("More than 8 bytes");
                }

                return TimeUtils.FromUInt64(uintData);
            }

            throw new EndOfFileException();
        }
            

        public static byte[] ReadUnknown(this Stream stream) {
            var length = ReadUInt16(stream);
            var buffer = new byte[length];
            if (length == stream.Read(buffer, 0, length)) {
                return buffer;
            }

            throw new EndOfFileException();
        }

        public static byte ReadInt8(this Stream stream) {
            var buffer = new byte[1];
            if (buffer.Length == stream.Read(buffer, 0, buffer.Length)) {
                return BigEndianBitUtils.ToInt8(buffer, 0);
            }

            throw new EndOfFileException();
        }
    }
}
