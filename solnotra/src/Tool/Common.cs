/*
 * Declares a delegate type carrying the sender and a boolean mouse-enter status flag.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;

namespace solnotra.Tool
{
    public delegate void MouseEnterNotifyStatusChangedHandel(object sender, bool isEnter);
}
