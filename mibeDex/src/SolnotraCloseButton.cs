/*
 * Shows a close glyph in a picture box that switches image on hover and press. A click sets the
 * owning form's DialogResult to Cancel, which closes the form when it is shown as a modal dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace mibeDex
{
    public partial class SolnotraCloseButton : UserControl
    {
        public SolnotraCloseButton()
        {
            InitializeComponent();
            pbClose.Image = Properties.Resources.guan_bi_4;
        }

        /// <summary>
        /// Restores the normal glyph; there is no MouseUp handler, so after a press the pressed
        /// image stays until MouseLeave or this call.
        /// </summary>
        public void RefreshImage()
        {
            pbClose.Image = Properties.Resources.guan_bi_4;
        }

        private void SolnotraCloseButton_Load(object sender, EventArgs e)
        {
            pbClose.Image = Properties.Resources.guan_bi_4;
        }


        private void pbClose_MouseEnter(object sender, EventArgs e)
        {
            pbClose.Image = Properties.Resources.guan_bi_5;
        }

        private void pbClose_MouseLeave(object sender, EventArgs e)
        {
            pbClose.Image = Properties.Resources.guan_bi_4;
        }

        private void pbClose_MouseDown(object sender, MouseEventArgs e)
        {
            pbClose.Image = Properties.Resources.guan_bi_6;
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            // Any exception from setting DialogResult is swallowed, so a click never propagates an
            // error out of this handler.
            try
            {
                // ParentForm is null while the control is not on a form; the click then does
                // nothing.
                if (this.ParentForm != null)
                {
                    this.ParentForm.DialogResult = DialogResult.Cancel;
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
