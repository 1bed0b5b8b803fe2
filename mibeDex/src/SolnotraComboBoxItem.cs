/*
 * Holds the text one drop-down entry shows and the combo box it belongs to; the constructor sets
 * only the text.
 */
namespace mibeDex
{
    /// <summary>
    /// 下拉列表项：SolnotraComboBox 的一项数据
    /// </summary>
    public class SolnotraComboBoxItem
    {
        public SolnotraComboBoxItem(string text)
        {
            this.Text = text;
        }

        // 显示的文本
        public string Text { get; set; }

        // 所属的下拉框
        public SolnotraComboBox ParentComboBox { get; set; }
    }
}
