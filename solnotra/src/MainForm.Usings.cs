using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Resources;
using Aliyun.OSS;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using solnotra.RightPanel;
using _CUSTOM_CONTROLS;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Microsoft.Win32;
using CCWin;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {

    }
}
