/*
 * Names the Win32 window z-order insert positions, keeping their native numeric values.
 */
namespace solnotra.CustomControl
{
    public enum ZOrderPos
    {
        HWND_TOP = 0,
        HWND_BOTTOM = 1,
        HWND_TOPMOST = -1,
        HWND_NOTOPMOST = -2,
    }
}
