/*
 * Copies a stream to a fixed file path in chunks through chained asynchronous reads, and holds
 * helpers that set control properties by name across threads and that close the application.
 */
using System;
using System.Windows.Forms;
using System.Reflection;


namespace solnotra.Tool
{
    class FileCopy
    {
        private int totalSize = 0;
        private int position = 0;
        private const int BUFFER_SIZE = 4096;
        private byte[] buffer;
        private System.IO.Stream stream;

        /// <summary>
        /// Read callback: each call writes the finished chunk, then either closes the source or
        /// starts the next read with itself as callback. It expects stream, buffer and totalSize to
        /// be set and the first BeginRead issued beforehand.
        /// </summary>
        void AsyncCopyFile(IAsyncResult ar)
        {
            int len;

            //完成Stream.BeginRead(…)异步读取的并返回读取的字节数
            lock (stream)
            {
                len = stream.EndRead(ar);
            }

            //以追加的方式打开目标文件,以写文件.替换句柄为创建一个新的FileStream对象写文件.
            System.IO.FileStream fs = new System.IO.FileStream(@"c:\CopyFile.bin", position == 0 ? System.IO.FileMode.Create : System.IO.FileMode.Append, System.IO.FileAccess.Write);
            fs.Write(buffer, 0, len);
            fs.Close();

            //累加已读取的字节数到position
            position += len;

            //异步刷新ProgressBar(进度条)
            MethodInvoker mi = new MethodInvoker(this.SynchProgressBar);
            mi.BeginInvoke(null, null);

            //当position>=totalSize时表示拷贝完毕
            if (position >= totalSize)
            {
                stream.Close();
            }
            else //异步读取下一段字节,并重复整个过程
            {
                lock (stream)
                {
                    //最后一次读取时可能不足BUFFER_SIZE大小了
                    int size = totalSize - position;
                    // For totalSize 10000 the reads are 4096, 4096, then 1808, so the last buffer
                    // is shrunk to the remainder.
                    if (size < BUFFER_SIZE)
                    {
                        buffer = new byte[size];
                    }

                    //异步读取指定size字节,指定AsyncCopyFile方法为回调方法
                    stream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(AsyncCopyFile), null);
                }
            }
        }


        void SynchProgressBar()
        {
        }

        delegate void SetControlValueCallback(Control oControl, string propName, object propValue);

        /// <summary>
        /// Re-invokes itself on the control's thread when needed, then sets every property whose
        /// name matches propName ignoring case; with no match nothing changes.
        /// </summary>
        private void SetControlPropertyValue(Control oControl, string propName, object propValue)
        {
            if (oControl.InvokeRequired)
            {
                
                SetControlValueCallback d = new SetControlValueCallback(SetControlPropertyValue);
                oControl.Invoke(d, new object[] { oControl, propName, propValue });
            }
            else
            {
                
                Type t = oControl.GetType();
                PropertyInfo[] ps = t.GetProperties();
                foreach (PropertyInfo p in ps)
                {
                    if (p.Name.ToUpper() == propName.ToUpper())
                    {
                        p.SetValue(oControl, propValue, null);
                    }
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Forces a collection and waits for pending finalizers after the form closes.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    } 
}
