// Stand-in for CCWin's skinned form (the CCWin skin library is not served): a plain Form. The skinned forms
// draw their own frame, so it has no border.
using System.Windows.Forms;

namespace CCWin
{
    public class SkinMain : Form
    {
        public SkinMain()
        {
            FormBorderStyle = FormBorderStyle.None;
        }
    }
}
