/*
 * Lists the machine's wave-input devices and runs one MCI waveaudio recording through winmm. The
 * constructor fills a name list from waveInGetNumDevs and waveInGetDevCaps, and Count and the
 * indexer read that list. Recording goes through mciSendString on the shared alias My. BeginRecord
 * opens and starts it, PauseRecord, ResumeRecord and StopRecord act on it, and SaveMusic writes it
 * to disk and then closes it, so BeginRecord must run before the others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;//引入DLL支持
namespace solnotra.CustomControl
{
    /// <summary>
    /// 录音设备信息集合
    /// </summary>
    public class ClsRecDevices
    {
        #region 获取设备信息
        [DllImport("winmm.dll", EntryPoint = "waveInGetNumDevs")]//调用API获取设备数量
        public static extern int waveInGetNumDevs();//获取设备数量
        [DllImport("winmm.dll", EntryPoint = "waveInGetDevCaps")]//获取设备名称
        public static extern int waveInGetDevCapsA(int uDeviceID, ref WaveInCaps lpCaps, int uSize);
        #endregion

        #region 打开设备
        [DllImport("Kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto)]
        private static extern int GetShortPathName(
        String lpszLongPath,
        String shortFile, int cchBuffer);
        [DllImport("winmm.dll", EntryPoint = "mciSendString", CharSet = CharSet.Auto)]//启用mciSendString API对象
        private static extern int mciSendString(
        string lpstrCommand,
        string lpstrReturnString, int uReturnLength, int hwndCallback);
        #endregion

        #region 录音方法

        /// <summary>
        /// 设置声音设备
        /// </summary>
        /// <returns>是否初始化成功</returns>
        public bool InitalDevice()
        {
            // Each MCI call gets this string of 128 spaces as its return buffer, and its length is
            // passed as uReturnLength.
            string strBuf = "";
            strBuf = strBuf.PadLeft(128, Convert.ToChar(" "));

            mciSendString("set media bitpersample 8", strBuf, strBuf.Length, 0);//设置音质
            mciSendString("set media samplespersec 11025", strBuf, strBuf.Length, 0);
            mciSendString("set media channels 2", strBuf, strBuf.Length, 0);
            mciSendString("set media format tag pcm", strBuf, strBuf.Length, 0);//音乐格式
            // Returns true whatever codes the four set commands gave back.
            return true;
        }
        /// <summary>
        /// 开始录音
        /// </summary>
        /// <returns>是否成功</returns>
        public bool BeginRecord()
        {
            string strBuf = "";
            strBuf = strBuf.PadLeft(128, Convert.ToChar(" "));
            // Closing My first releases an alias left open by an earlier session, so the open that
            // follows can claim the alias again.
            mciSendString("close My", strBuf, strBuf.Length, 0);//关闭设备
            int ret = -1;
            try
            {
                // open new creates an empty waveform device; record runs only when open returned
                // 0, the MCI success code.
                ret = mciSendString("open new type waveaudio alias My", strBuf, strBuf.Length, 0);//开启设备，并向设备录音
                if (ret == 0)
                    ret = mciSendString("record My", strBuf, strBuf.Length, 0);
            }
            catch (Exception e)
            {
                string ss = e.Message.ToString();
                ret = -1;
            }
      
            // True only when both open and record returned 0; an exception from either call forces
            // ret to -1.
            return ret == 0;


        }
        /// <summary>
        /// 恢复录音
        /// </summary>
        public void ResumeRecord()
        {
            string strBuf = "";
            strBuf = strBuf.PadLeft(128, Convert.ToChar(" "));
            try
            {
                // Acts on the alias opened by BeginRecord; the MCI return code is thrown away.
                mciSendString("resume My", strBuf, strBuf.Length, 0);//恢复录音
            }
            catch (Exception e)
            {
                string ss = e.Message.ToString();               
            }
        }
        /// <summary>
        /// 暂停录音
        /// </summary>
        public void PauseRecord()
        {
            string strBuf = "";
            strBuf = strBuf.PadLeft(128, Convert.ToChar(" "));
            try
            {
                mciSendString("pause My", strBuf, strBuf.Length, 0);//暂停录音
            }
            catch (Exception e)
            {
                string ss = e.Message.ToString(); 
            }
        }
        /// <summary>
        /// 停止录音
        /// </summary>
        public void StopRecord()
        {
            string strBuf = "";
            strBuf = strBuf.PadLeft(128, Convert.ToChar(" "));
            try
            {
                // stop ends capture but leaves My open, so SaveMusic can still save the recorded
                // audio.
                mciSendString("stop My", strBuf, strBuf.Length, 0);//停止录音
            }
            catch(Exception e)
            {
                string ss = e.Message.ToString(); 
            }
        }
        /// <summary>
        /// 保存音乐
        /// </summary>
        /// <param name="path">本机URL路径</param>
        public void SaveMusic(String path)
        {
            string strBuf = "";
            strBuf = strBuf.PadLeft(128, Convert.ToChar(" "));

            int ret = -1;
            try
            {
                // The path is wrapped in quotes so a path with spaces stays one MCI argument; My
                // is closed only after a successful save and otherwise stays open.
                ret = mciSendString("save My \"" + path + "\"", strBuf, strBuf.Length, 0);//保存音乐
                if (ret == 0)
                    mciSendString("close My", strBuf, strBuf.Length, 0);//关闭音乐
            }
            catch (Exception e)
            {
                string ss = e.Message.ToString(); 
            }
            // A nonzero code, or -1 after a caught exception, is raised as an IOException whose
            // message carries that code.
            if (ret != 0)
                throw new System.IO.IOException("MCI save failed with error code " + ret);
        }
        #endregion

        #region Struct
        /// <summary>
        /// Sequential layout with 4-byte packing matches the native capability record that
        /// waveInGetDevCaps fills, so the field order and sizes must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct WaveInCaps
        {
            public Int16 wMid;
            public Int16 wPid;
            public Int32 vDriverVersion;
            /// <summary>
            /// The device name arrives as a fixed array of 32 elements that is expected to hold a
            /// null terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szPname;
            public UInt32 dwFormats;
            public Int16 wChannels;
            public Int16 wReserved1;
        }
        #endregion

        #region DeviceList

        /// <summary>
        /// Holds one trimmed name per wave-input device, in device-ID order, filled once by the
        /// constructor.
        /// </summary>
        ArrayList arrLst = new ArrayList();

        public int Count
        {
            get
            {
                return arrLst.Count;
            }
        }
        public string this[int indexer]
        {
            get
            {
                // The index equals the device ID that was passed to waveInGetDevCaps; an index
                // outside 0..Count-1 makes ArrayList throw.
                return (string)arrLst[indexer];
            }
        }

        public ClsRecDevices()
        {
            int iCount = waveInGetNumDevs();
            if (iCount > 0)
            {
                for (int device = 0; device < iCount; device++)
                {
                    WaveInCaps pwic = new WaveInCaps();
                    waveInGetDevCapsA(device, ref pwic, Marshal.SizeOf(typeof(WaveInCaps)));
                    // Cuts the name at its first null and trims spaces; a name with no null in its
                    // 32 characters makes IndexOf return -1, and Remove(-1) throws.
                    arrLst.Add(new string(pwic.szPname).Remove(new string(pwic.szPname).IndexOf('\0')).Trim());
                }
            }
        }
        #endregion
    }
}
