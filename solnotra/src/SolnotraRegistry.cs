/*
 * Stores and reads string settings under a subkey of HKEY_LOCAL_MACHINE, creating the subkey on
 * first write. Reads fall back to the caller's default when the subkey is missing or can't be
 * opened.
 */
using Microsoft.Win32;

namespace solnotra
{
    /// <summary>
    /// Reads and writes string values under Software\Solnotra in HKEY_LOCAL_MACHINE.
    /// </summary>
    public class SolnotraRegistry
    {

        #region Constructor
        /// <summary>
        /// This path is relative to HKEY_LOCAL_MACHINE. It is a public field, so changing it
        /// redirects both SetValue and GetValue.
        /// </summary>
        public string SoftwareName = @"Software\Solnotra";

        #endregion

        #region Methods

        #region 设置一个值
        ///<summary>
        ///往注册表中写入一个值
        ///</summary>
        ///<paramname="name">name</param>
        ///<paramname="value">value</param>
        ///<returns>返回的方法</returns>
        public void SetValue(string name, string value)
        {
            RegistryKey cu = Registry.LocalMachine;
            RegistryKey rg;
            try
                {
                // Opened writable. A missing subkey gives null and is then created. An exception
                // from the open also falls through to CreateSubKey, and a failure there propagates
                // to the caller.
                rg = cu.OpenSubKey(SoftwareName, true);
                if (rg == null)
                {
                    rg = cu.CreateSubKey(SoftwareName);
                }
            }

                catch { rg = cu.CreateSubKey(SoftwareName); }//创中中的,估计权限不足的话会在这儿出错
            rg.SetValue(name, value);
            cu.Close();
        }
        #endregion

        #region 读取一个值
        ///<summary>
        ///从注册表中读取一个值
        ///</summary>
        ///<paramname="name">name</param>
        ///<paramname="defaultValue">不存在此name时返回的默认值</param>
        ///<returns>返回的方法</returns>
        public string GetValue(string name, string defaultValue)
        {
            RegistryKey cu = Registry.LocalMachine;
            RegistryKey rg;


            try
            {
                // Opened read-only, so reading needs no write access.
                rg = cu.OpenSubKey(SoftwareName, false);
                if (rg == null)
                {
                    return defaultValue;
                }
            }
            catch { return defaultValue; }
            
            // RegistryKey.GetValue returns defaultValue when name is absent, so the result is
            // either the stored value or the default, converted with ToString.
            string res = rg.GetValue(name, defaultValue).ToString();
            cu.Close();
            return res;
        }
        #endregion

        #endregion

    }
}
