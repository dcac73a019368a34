/*
 * Converts strings to bytes and back with one encoding that is chosen at construction, and builds
 * and unpacks file packets. GetFileBytes reads a whole file into one buffer behind a 6-byte
 * header. SaveFile takes such a buffer, skips the header and the name, and writes out the content.
 * TcpCli uses GetEncodingString and SaveFile on what it receives.
 */
using System;
using System.IO;
using System.Text;

namespace AsyncTcpFramework
{
    /// <summary>
    /// 数据包编码解码器。文件包格式：字节0为0x46，字节1为文件名长度加1，字节2-5为文件长度，
    /// 字节6起为文件名，其后为文件内容（文本包的首字节为0x55，由发送方写在文本前）
    /// </summary>
    public class Coder
    {
        public enum EncodingMothord
        {
            Default,
            UTF8,
            ASCII
        }

        private const byte FileTag = 0x46;
        private const int FileHeaderLength = 6;
        private Encoding _encoding;

        public Coder(EncodingMothord encodingMothord)
        {
            switch (encodingMothord)
            {
                case EncodingMothord.UTF8:
                    _encoding = Encoding.UTF8;
                    break;
                case EncodingMothord.ASCII:
                    _encoding = Encoding.ASCII;
                    break;
                default:
                    _encoding = Encoding.Default;
                    break;
            }
        }

        public byte[] GetTextBytes(string datagram)
        {
            return _encoding.GetBytes(datagram);
        }

        public string GetEncodingString(byte[] buffer, int index, int count)
        {
            return _encoding.GetString(buffer, index, count);
        }

        /// <summary>
        /// 读取文件并组成文件包
        /// </summary>
        public byte[] GetFileBytes(string filePath)
        {
            byte[] name = _encoding.GetBytes(Path.GetFileName(filePath));
            byte[] content = File.ReadAllBytes(filePath);
            byte[] buffer = new byte[FileHeaderLength + name.Length + content.Length];
            buffer[0] = FileTag;
            // Name length plus one; readers subtract the one again, so a 10-byte name is stored as
            // 11.
            buffer[1] = (byte)(name.Length + 1);
            // The content length takes 4 bytes in BitConverter's machine byte order, and SaveFile
            // reads it back the same way.
            Array.Copy(BitConverter.GetBytes(content.Length), 0, buffer, 2, 4);
            Array.Copy(name, 0, buffer, FileHeaderLength, name.Length);
            Array.Copy(content, 0, buffer, FileHeaderLength + name.Length, content.Length);
            return buffer;
        }

        /// <summary>
        /// 把文件包中的文件内容保存到指定文件
        /// </summary>
        public void SaveFile(string filePath, byte[] buffer)
        {
            // Example: a 10-byte name gives buffer[1] = 11, so start = 6 + 11 - 1 = 16, the first
            // content byte.
            int start = FileHeaderLength + buffer[1] - 1;
            // The declared length is clipped to the bytes present after start, so a buffer holding
            // only part of the file writes just that part.
            int length = Math.Min(BitConverter.ToInt32(buffer, 2), buffer.Length - start);
            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                stream.Write(buffer, start, length);
            }
        }
    }
}
