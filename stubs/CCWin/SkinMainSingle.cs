// Stand-in for CCWin's single-instance skinned form (the CCWin skin library is not served): a skinned form
// (SkinMain, no border).
using System.Windows.Forms;

namespace CCWin
{
    public class SkinMainSingle : SkinMain
    {
    }
}
