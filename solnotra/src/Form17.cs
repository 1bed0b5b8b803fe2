/*
 * Declares the MainQueryFinish event and GetRegistered, which is true once any handler is
 * attached. The form never raises the event itself.
 */
using System;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// 企业查询的宿主窗口：SearchCompany 向它登记查询完成的通知；已有登记者时不再重复登记
    /// </summary>
    public class Form17 : Form
    {
        public class MainQueryFinshArgs : EventArgs
        {
            public string TiShiContent = "";
        }

        public delegate void MainEvent(object sender, MainQueryFinshArgs e);
        public event MainEvent MainQueryFinish;

        public bool GetRegistered()
        {
            return MainQueryFinish != null;
        }
    }
}
