/*
 * Turns each Chinese character into its capital pinyin initial by encoding it as GB2312 and
 * finding which code range it falls in.
 */
using System.Text;

namespace solnotra
{
    /// <summary>
    /// 汉字拼音首字母:按GB2312一级汉字(按拼音排序)的区位码取首字母
    /// </summary>
    public class PinYin
    {
        private static readonly int[] areaCode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
        /// <summary>
        /// Letter i covers codes from areaCode[i] up to but excluding areaCode[i + 1]; there are 24
        /// bounds for 23 letters, so i + 1 stays in range.
        /// </summary>
        private static readonly string letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 每个汉字的拼音首字母(大写)连成的串;其他字符略过
        /// </summary>
        public string MkPinyinString(string text)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            Encoding gb2312 = Encoding.GetEncoding("GB2312");
            foreach (char c in text)
            {
                byte[] b = gb2312.GetBytes(c.ToString());
                // Single-byte results such as ASCII letters and digits are dropped.
                if (b.Length != 2)
                {
                    continue;
                }
                // Joins the two bytes high byte first; a code of 45220 lies in [45217, 45253) and
                // yields 'A', while a code below 45217 or at or above 55290 adds nothing.
                int code = b[0] * 256 + b[1];
                for (int i = 0; i < letters.Length; i++)
                {
                    if (code >= areaCode[i] && code < areaCode[i + 1])
                    {
                        sb.Append(letters[i]);
                        break;
                    }
                }
            }
            return sb.ToString();
        }
    }
}
