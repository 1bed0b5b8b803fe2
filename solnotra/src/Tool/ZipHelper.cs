/*
 * Packs every file under a folder, subfolders included, into a new zip archive. CreateZip opens
 * the output stream, and CreateZipFiles walks the tree recursively, adding each file under a name
 * taken from its path after the root folder.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;

namespace solnotra.Tool
{
    public class ZipHelper
    {
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="sourceFilePath">文件夹路径</param>
        /// <param name="destinationZipFilePath">压缩包路径</param>
        public static void CreateZip(string sourceFilePath, string destinationZipFilePath)
        {
            // Ensures the root ends with a separator so entry names start below it; an empty path
            // throws IndexOutOfRangeException here.
            if (sourceFilePath[sourceFilePath.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                sourceFilePath += System.IO.Path.DirectorySeparatorChar;
            ZipOutputStream zipStream = new ZipOutputStream(File.Create(destinationZipFilePath));
            zipStream.SetLevel(6);  // 压缩质量和压缩速度的平衡点
            CreateZipFiles(sourceFilePath, zipStream, sourceFilePath);
            // Finish writes the archive's central directory before the stream is closed.
            zipStream.Finish();
            zipStream.Close();
        }
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="sourceFilePath">待压缩的文件或者文件夹路径</param>
        /// <param name="zipStream">压缩输出流</param>
        /// <param name="staticFile">静态文件</param>
        private static void CreateZipFiles(string sourceFilePath, ZipOutputStream zipStream, string staticFile)
        {
            Crc32 crc32 = new Crc32();
            //获取文件
            string[] filesArray = Directory.GetFileSystemEntries(sourceFilePath);
            foreach (string file in filesArray)
            {
                //若为Directory:递归，若为文件则压缩文件流
                if (Directory.Exists(file))
                {
                    // Recursion passes the unchanged root in staticFile, so nested files keep
                    // their subfolder prefix.
                    CreateZipFiles(file, zipStream,staticFile);
                }
                else
                {
                    using (FileStream stream = File.OpenRead(file))
                    {
                        // Each file is read whole into memory so its CRC and size can be set on
                        // the entry before its data is written.
                        byte[] buffer = new byte[stream.Length];
                        stream.Read(buffer,0,buffer.Length);
                        // With root C:\data\ the last backslash is at the end, so
                        // C:\data\sub\a.txt becomes the entry sub\a.txt.
                        ZipEntry entry = new ZipEntry(file.Substring(staticFile.LastIndexOf("\\") + 1))
                        {
                            DateTime = DateTime.Now,
                            Size = stream.Length
                        };
                        stream.Close();
                        // The single Crc32 instance is reset before each file so checksums do not
                        // carry over.
                        crc32.Reset();
                        crc32.Update(buffer);
                        entry.Crc = crc32.Value;
                        zipStream.PutNextEntry(entry);
                        zipStream.Write(buffer, 0, buffer.Length);
                    }
                }
            }
        }
    }
}
