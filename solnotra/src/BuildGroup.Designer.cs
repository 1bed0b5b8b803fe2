namespace solnotra
{
    partial class BuildGroup
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.Panel panelsearch;
        private System.Windows.Forms.Panel panelsearchsub;
        private System.Windows.Forms.TextBox textBoxsearch;
        private System.Windows.Forms.PictureBox pictureBoxsearch;
        private System.Windows.Forms.Panel panelsend;
        private System.Windows.Forms.Label labelsend;
        private System.Windows.Forms.PictureBox pictureBoxclose;
        private solnotra.CustomControl.LoadingCircle Loading;
        private _ChatPanel.PathExpand.PathExpandControl pathExpandControl1;
        private _CUSTOM_CONTROLS.ChatListBox chatListBox1;
        private solnotra.CustomControl.CompanyCombox companyCombox1;
        private _ChatPanel.HaveSelectedItem.SelectedListBox selectedListBox1;
        private System.Windows.Forms.Label labelselect;
        private System.Windows.Forms.ImageList imageList1;
    }
}
