// Stand-in for the Windows Script Host shell object (WshShell, a COM class not served here): its
// CreateShortcut hands back a shortcut that Save writes as a Windows shell link (.lnk) file to
// FullName, pointing at TargetPath by its local path.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public IWshShortcut CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            public WshShortcut(string fullName)
            {
                FullName = fullName;
                WindowStyle = 1;
            }

            public string FullName { get; private set; }

            public string Description { get; set; }

            public string IconLocation { get; set; }

            public string TargetPath { get; set; }

            public int WindowStyle { get; set; }

            public string WorkingDirectory { get; set; }

            public void Save()
            {
                using (BinaryWriter writer = new BinaryWriter(File.Create(FullName)))
                {
                    int flags = 0x02 | 0x80; // HasLinkInfo, IsUnicode
                    if (!string.IsNullOrEmpty(Description)) flags |= 0x04;
                    if (!string.IsNullOrEmpty(WorkingDirectory)) flags |= 0x10;
                    if (!string.IsNullOrEmpty(IconLocation)) flags |= 0x40;

                    // Shell link header: size, class id, flags, attributes, three times, file size,
                    // icon index, show command, hot key and reserved fields.
                    writer.Write(0x4C);
                    writer.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
                    writer.Write(flags);
                    writer.Write(0x20);
                    writer.Write(new byte[8 * 3 + 4 + 4]);
                    writer.Write(WindowStyle);
                    writer.Write(new byte[2 + 2 + 4 + 4]);

                    // Link info: the target as a local path on a fixed drive with no volume label.
                    byte[] basePath = Encoding.Default.GetBytes((TargetPath ?? "") + "\0");
                    int volumeIdSize = 0x11;
                    int localBasePathOffset = 0x1C + volumeIdSize;
                    int suffixOffset = localBasePathOffset + basePath.Length;
                    writer.Write(suffixOffset + 1);
                    writer.Write(0x1C);
                    writer.Write(1);
                    writer.Write(0x1C);
                    writer.Write(localBasePathOffset);
                    writer.Write(0);
                    writer.Write(suffixOffset);
                    writer.Write(volumeIdSize);
                    writer.Write(3);
                    writer.Write(0);
                    writer.Write(0x10);
                    writer.Write((byte)0);
                    writer.Write(basePath);
                    writer.Write((byte)0);

                    WriteString(writer, Description);
                    WriteString(writer, WorkingDirectory);
                    WriteString(writer, IconLocation);
                    writer.Write(0);
                }
            }

            private static void WriteString(BinaryWriter writer, string value)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    writer.Write((ushort)value.Length);
                    writer.Write(Encoding.Unicode.GetBytes(value));
                }
            }
        }
    }
}
