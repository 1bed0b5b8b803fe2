// Stand-in for CL.IO.Zip's ZipHandler (the library is not served): packs folders into zip files
// and unpacks them with System.IO.Compression, reporting the share done as a percent (0 to 100).
// IsKeepPath keeps the folders inside the archive; when false, every file goes in or out by its
// name alone.
using System.IO;
using System.IO.Compression;

namespace CL.IO.Zip
{
    public class ZipHandler
    {
        public delegate void ProcessChange(double num);

        private static readonly ZipHandler Instance = new ZipHandler();

        public ZipHandler()
        {
            IsKeepPath = true;
        }

        public bool IsKeepPath { get; set; }

        public static ZipHandler GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// Unpacks every file of zipFile into targetDirectory, replacing files already there.
        /// </summary>
        public void UnpackAll(string zipFile, string targetDirectory, ProcessChange progress)
        {
            long total = 0;
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    total += entry.Length;
                }
                long done = 0;
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string name = entry.FullName.Replace('\\', '/');
                    if (name.EndsWith("/"))
                    {
                        if (IsKeepPath)
                        {
                            Directory.CreateDirectory(Path.Combine(targetDirectory, name));
                        }
                        continue;
                    }
                    string path = IsKeepPath ? Path.Combine(targetDirectory, name) : Path.Combine(targetDirectory, Path.GetFileName(name));
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                    done += entry.Length;
                    Report(progress, done, total);
                }
            }
            if (total == 0)
            {
                Report(progress, 1, 1);
            }
        }

        /// <summary>
        /// Packs the files of directory, and of its subfolders, into a new zipFile.
        /// </summary>
        public void PackDirectory(string directory, string zipFile, ProcessChange progress)
        {
            if (File.Exists(zipFile))
            {
                File.Delete(zipFile);
            }
            Pack(directory, zipFile, "", progress);
        }

        /// <summary>
        /// Adds the files of directory, and of its subfolders, to zipFile under the folder
        /// rootName; zipFile is made when it is not there.
        /// </summary>
        public void AddDirectory(string directory, string zipFile, string rootName, ProcessChange progress)
        {
            Pack(directory, zipFile, rootName, progress);
        }

        private void Pack(string directory, string zipFile, string rootName, ProcessChange progress)
        {
            string[] files = Directory.GetFiles(directory, "*", SearchOption.AllDirectories);
            long total = 0;
            foreach (string file in files)
            {
                total += new FileInfo(file).Length;
            }
            using (FileStream stream = new FileStream(zipFile, FileMode.OpenOrCreate))
            using (ZipArchive archive = new ZipArchive(stream, stream.Length == 0 ? ZipArchiveMode.Create : ZipArchiveMode.Update))
            {
                string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                long done = 0;
                foreach (string file in files)
                {
                    string name = IsKeepPath ? Path.GetFullPath(file).Substring(root.Length) : Path.GetFileName(file);
                    if (IsKeepPath && !string.IsNullOrEmpty(rootName))
                    {
                        name = Path.Combine(rootName, name);
                    }
                    name = name.Replace('\\', '/');
                    ZipArchiveEntry old = archive.Mode == ZipArchiveMode.Update ? archive.GetEntry(name) : null;
                    if (old != null)
                    {
                        old.Delete();
                    }
                    archive.CreateEntryFromFile(file, name);
                    done += new FileInfo(file).Length;
                    if (done < total)
                    {
                        Report(progress, done, total);
                    }
                }
            }
            // 100% only once the archive is written out, so a caller may take the file at once.
            Report(progress, 1, 1);
        }

        private static void Report(ProcessChange progress, long done, long total)
        {
            if (progress != null && total > 0)
            {
                progress(done * 100.0 / total);
            }
        }
    }
}
