using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace ZipUnzipTool
{
    /// <summary>
    /// Reads the views the build stores compressed: GZip of the UTF-8 text, written as base64.
    /// </summary>
    public static class HelperZip
    {
        public static string DecompressString(string compressedText)
        {
            byte[] gZipBuffer = Convert.FromBase64String(compressedText.Trim());
            using (var memoryStream = new MemoryStream(gZipBuffer))
            using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
            using (var reader = new StreamReader(gZipStream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
