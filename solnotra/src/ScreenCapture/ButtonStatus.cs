/*
 * Enumerates press and release states of the left and right mouse buttons, plus None.
 */
using System.Windows;
using System.Xml.Serialization;

using solnotra;
using solnotra.ScreenCapture;

namespace solnotra.ScreenCapture
{
    public enum ButtonStatus
    {
        LeftDown, LeftUp, RightDown, RightUp, None
    }
}
