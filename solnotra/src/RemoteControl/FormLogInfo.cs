/*
 * Keeps a locked in-memory list of remote log entries and shows them in a three-column grid of
 * status icon, time and message. AddLog stamps each entry with the current local time and stores
 * it, then appends a grid row only once the Load handler has set IsLoaded. Entries logged before
 * that appear only after RefreshGrid rebuilds the grid from the list. Grid changes made from other
 * threads go to the UI thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using DevComponents.DotNetBar;

namespace solnotra.RemoteControl
{
    public partial class FormLogInfo : Form
    {
        private class RemoteLogItem
        {
            public RemoteLogType type;
            public DateTime time;
            public string content;
        }

        public solnotra.Model.RemoteManager remoteManager;

        private bool IsLoaded = false;
        /// <summary>
        /// Every entry since the last clear stays here, so RefreshGrid can rebuild the grid from
        /// it; the list object doubles as the lock.
        /// </summary>
        private List<RemoteLogItem> logList = new List<RemoteLogItem>();

        public FormLogInfo()
        {
            InitializeComponent();
        }

        private void FormDeviceMapping_Load(object sender, EventArgs e)
        {
            // The lookup by name relies on the designer's Name "gclLogType" for the type column.
            DevComponents.DotNetBar.SuperGrid.GridColumn gridCol = (DevComponents.DotNetBar.SuperGrid.GridColumn)sgDevice.PrimaryGrid.Columns["gclLogType"];
            gridCol.EditorType = typeof(MyGridImageEditControl);
            // These two values match the MyGridImageEditControl constructor's parameters, so each
            // cell's editor uses the ilLogType image list with centred images.
            gridCol.EditorParams = new object[] { ilLogType, DevComponents.DotNetBar.SuperGrid.ImageSizeMode.CenterImage };
            IsLoaded = true;
        }

        public void AddLog(string content, RemoteLogType type)
        {
            RemoteLogItem item = new RemoteLogItem();
            item.type = type;
            item.time = DateTime.Now;
            item.content = content;
            lock (logList)
            {
                logList.Add(item);
            }

            // Before Load the entry is only stored; it stays off the grid until RefreshGrid runs.
            if (IsLoaded)
            {
                AddRow(item);
            }
        }

        private delegate void AddRowInvok(RemoteLogItem item);
        private void AddRow(RemoteLogItem item)
        {
            if (this.InvokeRequired)
            {
                Invoke(new AddRowInvok(AddRow), new object[] { item });
            }
            else
            {
                // Success maps to "OK" and every other type to "Error", the two key names given to
                // the ilLogType images, so the string picks the icon.
                object[] objArrRow = new object[] { item.type == RemoteLogType.Success ? "OK" : "Error", item.time.ToString(), item.content };
                sgDevice.PrimaryGrid.Rows.Add(new DevComponents.DotNetBar.SuperGrid.GridRow(objArrRow));
            }
        }

        public void RefreshGrid()
        {
            if (this.InvokeRequired)
            {
                Invoke(new MethodInvoker(RefreshGrid));
            }
            else
            {
                // The grid is emptied first so that rows are not duplicated when the whole list is
                // added back.
                sgDevice.PrimaryGrid.Rows.Clear();

                lock (logList)
                {
                    foreach (RemoteLogItem item in logList)
                    {
                        object[] objArrRow = new object[] { item.type == RemoteLogType.Success ? "OK" : "Error", item.time.ToString(), item.content };
                        sgDevice.PrimaryGrid.Rows.Add(new DevComponents.DotNetBar.SuperGrid.GridRow(objArrRow));
                    }
                }
            }
        }
        private void btClearLog_Click(object sender, EventArgs e)
        {
            lock (logList)
            {
                logList.Clear();
            }
            // This runs on the UI thread from the button click, so no Invoke is needed here.
            sgDevice.PrimaryGrid.Rows.Clear();
        }

        private class MyGridImageEditControl : DevComponents.DotNetBar.SuperGrid.GridImageEditControl
        {
            public MyGridImageEditControl(ImageList imageList, DevComponents.DotNetBar.SuperGrid.ImageSizeMode sizeMode)
            {
                this.ImageList = imageList;
                this.ImageSizeMode = sizeMode;
            }
        }
    }
}
