// Stand-in for CCWin's single-instance skinned form (the CCWin skin library is not served): a plain Form.
using System.Windows.Forms;

namespace CCWin
{
    public class SkinMainSingle : Form
    {
    }
}
