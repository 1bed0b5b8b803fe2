/*
 * Sends synthetic WM_MOUSEMOVE messages across the taskbar's notification-area toolbar so that
 * icons left by programs that have exited get removed. RefreshNotificationArea walks the window
 * tree from Shell_TrayWnd to TrayNotifyWnd, then through SysPager when it exists, down to
 * ToolbarWindow32. It reads the toolbar's client size and sends one move message for every point
 * on a 5-pixel grid. The RECT struct and the P/Invoke declarations serve only this walk.
 */
using System;
using System.Runtime.InteropServices;

namespace solnotra.Tool
{
    /// <summary>
    /// 刷新任务栏通知区域:鼠标划过每个图标位置,已退出程序留下的图标随之消失
    /// </summary>
    public static class TaskBarUtil
    {
        /// <summary>
        /// Sequential layout matches the Win32 RECT layout field by field, so GetClientRect can
        /// fill it directly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Win32 message number for a mouse move.
        /// </summary>
        private const uint WM_MOUSEMOVE = 0x0200;

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        public static void RefreshNotificationArea()
        {
            // 通知区域属于Windows资源管理器,别的系统上没有可刷新的
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            IntPtr tray = FindWindow("Shell_TrayWnd", null);
            IntPtr notify = FindWindowEx(tray, IntPtr.Zero, "TrayNotifyWnd", null);
            IntPtr pager = FindWindowEx(notify, IntPtr.Zero, "SysPager", null);
            // When there is no SysPager layer, the toolbar is looked up directly under
            // TrayNotifyWnd.
            IntPtr toolbar = FindWindowEx(pager != IntPtr.Zero ? pager : notify, IntPtr.Zero, "ToolbarWindow32", null);
            RECT rect;
            // A client rectangle always starts at 0,0, so Right and Bottom are the toolbar's width
            // and height.
            if (toolbar == IntPtr.Zero || !GetClientRect(toolbar, out rect))
            {
                return;
            }
            // A 200x40 toolbar gives 40 x-positions (0 to 195) times 8 y-positions (0 to 35),
            // which is 320 messages.
            for (int x = 0; x < rect.Right; x += 5)
            {
                for (int y = 0; y < rect.Bottom; y += 5)
                {
                    // lParam packs y into the high word and x into the low word, as WM_MOUSEMOVE
                    // expects; x=10, y=5 gives 0x0005000A. SendMessage waits for each message to
                    // be handled before the loop continues.
                    SendMessage(toolbar, WM_MOUSEMOVE, IntPtr.Zero, (IntPtr)((y << 16) + x));
                }
            }
        }
    }
}
