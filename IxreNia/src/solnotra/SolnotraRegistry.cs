/*
 * Writes and reads string values under a fixed subkey of HKEY_LOCAL_MACHINE.
 */
using Microsoft.Win32;

namespace solnotra
{
    public class SolnotraRegistry
    {
        public string SoftwareName = @"Software\Solnotra";

        public void SetValue(string name, string value)
        {
            RegistryKey machine = Registry.LocalMachine;
            RegistryKey software;

            try
            {
                // If the key is absent (null) or opening it throws, the code falls back to
                // CreateSubKey, which also opens a key that already exists.
                software = machine.OpenSubKey(SoftwareName, true);

                if (software == null)
                    software = machine.CreateSubKey(SoftwareName);
            }
            catch
            {
                software = machine.CreateSubKey(SoftwareName);
            }

            software.SetValue(name, value);
            machine.Close();
        }

        public string GetValue(string name, string defaultValue)
        {
            RegistryKey machine = Registry.LocalMachine;
            RegistryKey software;

            try
            {
                software = machine.OpenSubKey(SoftwareName, false);

                // A missing key or a failed open returns defaultValue. A missing value name also
                // returns defaultValue through GetValue, and the result is then passed through
                // ToString.
                if (software == null) return defaultValue;
            }
            catch
            {
                return defaultValue;
            }

            string result = software.GetValue(name, defaultValue).ToString();
            machine.Close();

            return result;
        }
    }
}
