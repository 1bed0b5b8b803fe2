using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CoolImageDlg
{
    #region Imports

    /// <summary>
    /// Signature of a native window procedure: a window handle, a message number, and two
    /// pointer-sized parameters, with a pointer-sized result. IntPtr keeps wParam, lParam and the
    /// result the right width in both 32-bit and 64-bit processes. A delegate handed to native code
    /// as a function pointer must stay referenced from managed code for as long as the native side
    /// may call it, because the garbage collector cannot see that native reference and may reclaim
    /// the delegate. The structures and imports in this file use sequential layout and fixed-width
    /// fields so that they match the native definitions byte for byte. Reordering the fields or
    /// changing their types would shift the offsets the native functions read.
    /// </summary>
    public delegate IntPtr WndProcDelegate(IntPtr hWnd, UInt32 msg, IntPtr wParam, IntPtr lParam);

    #region BLENDFUNCTION
    /// <summary> 定义一个 BLENDFUNCTION 结构。 该结构控制 AlphaBlend 和 UpdateLayeredWindow 函数支持的混合类型。 </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct BLENDFUNCTION
    {
        /// <summary> 混合操作。 该成员目前必须为 AC_SRC_OVER（与 BlendOp.AC_SRC_OVER 的值相同）。 </summary>
        public Byte BlendOp;

        /// <summary> 混合标志。 该成员目前必须为零。 </summary>
        public Byte BlendFlags;

        /// <summary> 
        /// 指定整个源位图使用的 alpha 透明度值。
        /// 当与每像素的 alpha 值一起使用时，源位图中每个像素按如下方式进行换算： SourceConstantAlpha * 像素 alpha / 255。
        /// </summary>
        public Byte SourceConstantAlpha;

        /// <summary> 位图格式。 该成员目前必须为 AC_SRC_ALPHA（与 BlendOp.AC_SRC_ALPHA 的值相同）。 </summary>
        public Byte AlphaFormat;
    }
    #endregion

    #region BITMAPINFOHEADER & RGBQUAD & BITMAPINFO

    /// <summary> 包含设备无关位图的尺寸和色彩格式的信息。 </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFOHEADER
    {
        /// <summary> 结构体的大小（以字节为单位）。 </summary>
        public UInt32 biSize;

        /// <summary> 位图的宽度（以像素为单位）。 </summary>
        public Int32 biWidth;

        /// <summary> 位图的高度（以像素为单位）。 </summary>
        public Int32 biHeight;

        /// <summary> 目标设备的平面数。 该值必须为 1。 </summary>
        public UInt16 biPlanes;

        /// <summary> 每个位图像素的位数。 </summary>
        public UInt16 biBitCount;

        /// <summary> 位图压缩类型。 </summary>
        public UInt32 biCompression;

        /// <summary> 图像大小，以字节为单位。 </summary>
        public UInt32 biSizeImage;

        /// <summary> 水平分辨率，单位为像素每米。 </summary>
        public Int32 biXPelsPerMeter;

        /// <summary> 垂直分辨率，单位为像素每米。 </summary>
        public Int32 biYPelsPerMeter;

        /// <summary> 位图使用的颜色索引的数量。 如果此值为零，则使用 biBitCount 成员对应的最大颜色数量。 </summary>
        public UInt32 biClrUsed;

        /// <summary> 对显示位图重要的颜色索引的数量。 如果此值为零，则所有颜色都是重要的。 </summary>
        public UInt32 biClrImportant;
    }

    /// <summary> 描述由红色、绿色和蓝色的强度组成的颜色。 </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct RGBQUAD
    {
        /// <summary> 蓝色分量的强度。 </summary>
        public Byte rgbBlue;

        /// <summary> 绿色分量的强度。 </summary>
        public Byte rgbGreen;

        /// <summary> 红色分量的强度。 </summary>
        public Byte rgbRed;

        /// <summary> 备用字段。 </summary>
        public Byte rgbReserved;
    }

    /// <summary> 定义了用于描述 DIB 维度及颜色格式的 BITMAPINFOHEADER 结构体以及颜色表。 </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct BITMAPINFO
    {
        /// <summary> 包含位图尺寸和颜色格式信息的结构。 </summary>
        public BITMAPINFOHEADER bmiHeader;

        /// <summary> 
        /// 颜色表，此处声明的数组长度为 1。
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.Struct)]
        public RGBQUAD[] bmiColors;
    }
    #endregion

    #region Kernal32.dll
    /// <summary> 静态类，包含关于 Kernal32.dll 的方法成员。 </summary>
    public static class Kernal32Dll
    {
        /// <summary> 将指定的模块加载到调用进程的地址空间中。 </summary>
        /// <param name="lpFileName"> 该参数可以是一个模块名或模块文件的路径名。 </param>
        /// <returns> 如果函数成功，返回值是指定的模块的句柄。如果失败返回零。要检索扩展错误信息，调用 GetLastError。 </returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "LoadLibrary")]
        public extern static IntPtr LoadLibrary(String lpFileName);

        /// <summary> 检索指定模块的模块句柄，该模块必须已被调用进程加载。 </summary>
        /// <param name="lpModuleName"> 包含该模块的文件的名称。如果此参数为 NULL，GetModuleHandle 返回调用进程的句柄。 </param>
        /// <returns> 如果函数成功，返回值是指定模块的模块句柄。 如果失败返回零。 </returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetModuleHandle")]
        public extern static IntPtr GetModuleHandle(String lpModuleName);

        /// <summary> 检索指定模块中导出函数或变量的地址。 </summary>
        /// <param name="hModule"> 包含该函数或变量的模块句柄，由 LoadLibrary 或 GetModuleHandle 函数返回。 </param>
        /// <param name="procName"> 函数或变量名，或者函数的序数值。 如果此参数是一个序数值，它必须在低位字中；高位字必须为 0。 </param>
        /// <returns> 如果函数成功，返回值是导出函数或变量的地址。 如果失败返回零。 </returns>
        [DllImport("kernel32.dll", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress")]
        public extern static UIntPtr GetProcAddress(IntPtr hModule, String procName);

        /// <summary> 检索当前线程的线程 ID。 </summary>
        /// <returns> 返回值是调用者线程的线程 ID。 </returns>
        [DllImport("kernel32.dll")]
        public static extern UInt32 GetCurrentThreadId();
    }
    #endregion

    #region User32.dll
    #region BlendOp
    /// <summary> 该类包含用于混合的操作符。 </summary>
    public static class BlendOp
    {
        /// <summary> alphaBlend 的混合类型。 </summary>
        public const Byte AC_SRC_OVER = 0x00;
        /// <summary> alphaBlend 的另一种混合类型。 </summary>
        public const Byte AC_SRC_ALPHA = 0x01;
    }
    #endregion

    #region UpdateLayerWindowParameter
    /// <summary> 用于函数 UpdateLayerWindow 中的 UpdateFlags 参数。 </summary>
    public static class UpdateLayerWindowParameter
    {
        /// <summary> 使用颜色键。 </summary>
        public const Int32 ULW_COLORKEY = 0x00000001;
        /// <summary> 使用每像素的 alpha 值。 </summary>
        public const Int32 ULW_ALPHA = 0x00000002;
        /// <summary> 绘制不透明的分层窗口。 </summary>
        public const Int32 ULW_OPAQUE = 0x00000004;
        /// <summary> 窗口大小与指定大小不符时不调整窗口大小。 </summary>
        public const Int32 ULW_EX_NORESIZE = 0x00000008;
    }
    #endregion
    #endregion

    #region GDI32
    #region DIBColorTableIdentifier
    /// <summary> 定义颜色表包含的是逻辑调色板索引还是 RGB 值。 </summary>
    public static class DIBColorTableIdentifier
    {
        /// <summary> 颜色表为 RGBQUAD 结构的数组。 </summary>
        public const Byte DIB_RGB_COLORS = 0;
        /// <summary> 颜色表为当前逻辑调色板的 16 位索引数组。 </summary>
        public const Byte DIB_PAL_COLORS = 1;
    }
    #endregion

    #region GDI32.dll
    /// <summary> 静态类，包含关于 GDI32.dll 的方法成员。 </summary>
    public static class GDI32Dll
    {
        /// <summary> 创建一个与指定设备兼容的内存设备上下文（DC）。 </summary>
        /// <param name="hdc"> 设备 DC。 </param>
        /// <returns> 如果该函数成功，则返回值是一个兼容内存设备上下文的句柄。 如果错误，返回 nullptr。 要检索扩展错误信息，调用 GetLastError。 </returns>
        [DllImport("gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        /// <summary> 创建一个可由应用程序直接写入的设备无关位图（DIB），位图数据的地址通过 ppvBits 参数返回。 </summary>
        /// <param name="hdc"> 设备上下文的句柄。 如果 iUsage 为 DIB_PAL_COLORS，则使用该 DC 的逻辑调色板初始化 DIB 的颜色。 </param>
        /// <param name="pbmi"> 指向描述 DIB 尺寸和颜色的 BITMAPINFOHEADER 结构。 </param>
        /// <param name="iUsage"> 指定颜色表包含的是 RGB 值（DIB_RGB_COLORS）还是逻辑调色板索引（DIB_PAL_COLORS）。 </param>
        /// <param name="ppvBits"> 接收指向位图数据的指针。 </param>
        /// <param name="hSection"> 用于创建 DIB 的文件映射对象的句柄，可以为零。 </param>
        /// <param name="dwOffset"> 文件映射对象中位图数据开始处的偏移量。 如果 hSection 为空，这个参数将被忽略。 </param>
        [DllImport(dllName: "gdi32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CreateDIBSection(
            IntPtr hdc,
            [In] ref BITMAPINFOHEADER pbmi,
            UInt32 iUsage,
            out IntPtr ppvBits,
            IntPtr hSection,
            UInt32 dwOffset);

        /// <summary> 选择一个对象到指定的设备上下文中；新对象替换同类型的先前对象。 </summary>
        /// <param name="hdc"> DC 的句柄。 </param>
        /// <param name="hgdiobj"> 要被选到的 DC 对象的句柄。 </param>
        /// <returns> 
        /// 如果所选的对象不是一个区域，并且功能成功，则返回值为所替换的对象的句柄。 
        /// 如果所选的对象是一个区域，并且功能成功，则返回值是如下之一：
        /// SIMPLEREGION - Region 由单一的矩形组成。
        /// COMPLEXREGION - Region 由不止一个矩形组成。
        /// NULLREGION - Region 为空。
        /// 如果有错误，并且新的对象不是区域，则返回 nullptr。 如果有错误和新的对象是区域，返回值为 HGDI_ERROR。
        /// </returns>
        [DllImport(dllName: "gdi32.dll", ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        /// <summary> 删除指定的设备上下文（DC）。 </summary>
        /// <param name="hdc"> DC 的句柄。 </param>
        /// <returns> 
        /// 如果函数成功，返回值为 true。如果错误，返回为 false。
        /// </returns>
        [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean DeleteDC(IntPtr hdc);

        /// <summary> 删除指定的逻辑画笔、画刷、字体、位图、区域或者调色板，并释放所有相关的系统资源。 </summary>
        /// <param name="hObject"> 要删除的逻辑对象的句柄。 </param>
        /// <returns> 
        /// 如果函数成功，返回值为 true。如果句柄无效或对象当前已被选入 DC，返回值为 false。
        /// </returns>
        [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean DeleteObject(IntPtr hObject);
    }
    #endregion
    #endregion
    #endregion
}
