/*
 * Installs a mouse hook on the calling thread and forwards left-button events to static
 * subscribers. StartHook registers MouseHookProc and stores the handle in hHook, which
 * MouseHookProc and StopHook both use. MouseHookProc builds screen-coordinate event arguments from
 * the hook's data, sending left presses to OnMouseClick and left double-clicks to OnMouseActivity,
 * then passes the message on.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OpenMap
{
	internal class MouseHook
	{
		[StructLayout(LayoutKind.Sequential)]
		public class POINT
		{
			public int x;

			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public class MouseHookStruct
		{
			public POINT pt;

			public int hwnd;

			public int wHitTestCode;

			public int dwExtraInfo;
		}

		public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

		private enum HookType
		{
			WH_JOURNALRECORD,
			WH_JOURNALPLAYBACK,
			WH_KEYBOARD,
			WH_GETMESSAGE,
			WH_CALLWNDPROC,
			WH_CBT,
			WH_SYSMSGFILTER,
			WH_MOUSE,
			WH_HARDWARE,
			WH_DEBUG,
			WH_SHELL,
			WH_FOREGROUNDIDLE,
			WH_CALLWNDPROCRET,
			WH_KEYBOARD_LL,
			WH_MOUSE_LL
		}

		private enum MouseType
		{
			WM_MOUSEMOVE = 512,
			WM_LBUTTONDOWN = 513,
			WM_RBUTTONDOWN = 516,
			WM_MBUTTONDOWN = 519,
			WM_LBUTTONUP = 514,
			WM_RBUTTONUP = 517,
			WM_MBUTTONUP = 520,
			WM_LBUTTONDBLCLK = 515,
			WM_RBUTTONDBLCLK = 518,
			WM_MBUTTONDBLCLK = 521
		}

		private static int hHook;

		/// <summary>
		/// Holds the delegate so the garbage collector cannot reclaim it while the native hook
		/// still calls through it.
		/// </summary>
		private static HookProc MouseHookProcedure;

		public static bool isHooked;

		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern int CallNextHookEx(int idHook, int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern bool UnhookWindowsHookEx(int idHook);

		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("kernel32.dll")]
		public static extern int GetCurrentThreadId();

		public static event MouseEventHandler OnMouseActivity;

		public static event MouseEventHandler OnMouseClick;

		public static bool StartHook()
		{
			MouseHookProcedure = MouseHookProc;
			// 7 is WH_MOUSE; the current thread id with no module handle limits the hook to this
			// thread's messages. A zero handle means the install failed and isHooked stays false.
			hHook = SetWindowsHookEx(7, MouseHookProcedure, IntPtr.Zero, GetCurrentThreadId());
			if (hHook == 0)
			{
				return false;
			}
			isHooked = true;
			return true;
		}

		public static bool StopHook()
		{
			// The flag is cleared before unhooking, so it reads false even if UnhookWindowsHookEx
			// fails.
			isHooked = false;
			return UnhookWindowsHookEx(hHook);
		}

		private static int MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
		{
			try
			{
				// The hook handler only acts when nCode is non-negative and someone is subscribed to
				// OnMouseActivity; other cases go straight to CallNextHookEx.
				if ((nCode >= 0) && (OnMouseActivity != null))
				{
					int clicks = 0;
					int i = wParam.ToInt32();
					switch (i)
					{
					case (int)MouseType.WM_LBUTTONDOWN:
					{
						// 1048576 (0x100000) is MouseButtons.Left.
						int button = 1048576;
						clicks = 1;
						// lParam points to the hook's MOUSEHOOKSTRUCT, whose point is in screen
						// coordinates.
						MouseHookStruct mouseHookStruct = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
						MouseEventArgs mouseEventArgs = new MouseEventArgs((MouseButtons)button, clicks, mouseHookStruct.pt.x, mouseHookStruct.pt.y, 0);
						OnMouseClick(null, mouseEventArgs);
						break;
					}
					case (int)MouseType.WM_LBUTTONDBLCLK:
					{
						int button = 1048576;
						clicks = 2;
						MouseHookStruct mouseHookStruct2 = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
						MouseEventArgs mouseEventArgs2 = new MouseEventArgs((MouseButtons)button, clicks, mouseHookStruct2.pt.x, mouseHookStruct2.pt.y, 0);
						OnMouseActivity(null, mouseEventArgs2);
						break;
					}
					}
				}
				// Passing the message on, here and in the catch, lets other hooks and the target
				// window still receive it.
				return CallNextHookEx(hHook, nCode, wParam, lParam);
			}
			catch
			{
				return CallNextHookEx(hHook, nCode, wParam, lParam);
			}
		}
	}
}
