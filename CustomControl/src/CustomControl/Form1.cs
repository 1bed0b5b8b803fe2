/*
 * Empty startup window whose constructor applies only its designer-set title and scaling.
 */
using System.Windows.Forms;

namespace CustomControl
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
