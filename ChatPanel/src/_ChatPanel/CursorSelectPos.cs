/*
 * Caret position during selection: row, column in that row, and drawing X and Y, all starting at
 * zero.
 */
namespace _ChatPanel
{
    /// <summary>
    /// 文字选择时光标所在的位置：第几行（rowindex）、该行第几个字（columindex）以及光标的坐标。
    /// </summary>
    public class CursorSelectPos
    {
        public int rowindex = 0;
        public int columindex = 0;
        public float X = 0;
        public float Y = 0;
    }
}
