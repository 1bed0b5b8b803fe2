/*
 * Exercises the settings table in Func.databasecfg through XmlHelper: saving auto-login
 * credentials and their expiry, the logout state, update flags, and the record of accounts logged
 * in on this machine. Every test first calls CreateSettings, which prepares the settings store
 * under a new temp folder, and Read loads the current AutoLoginPara from it.
 */
using System;
using System.Data.SQLite;
using System.IO;
using solnotra;
using Xunit;

namespace SOLNOTRA.Tests
{
    public class SettingsDatabaseTests
    {
        private static XmlHelper.AutoLoginPara Read()
        {
            XmlHelper.AutoLoginPara para = new XmlHelper.AutoLoginPara();
            bool find = false;
            // The find flag is discarded; only the filled-in para is returned.
            XmlHelper.GetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, ref para, ref find);
            return para;
        }

        private static void CreateSettings()
        {
            string docs = Path.Combine(Path.GetTempPath(), "solnotra-settings-" + Guid.NewGuid().ToString("N"));
            // A fresh, uniquely named folder under the temp path is used for each test, so
            // settings from one test cannot leak into the next.
            XmlHelper.OperationTotalXml2(AppDomain.CurrentDomain.BaseDirectory, docs, false);
            Read();
        }

        [Fact]
        public void SavedPasswordComesBackForFifteenDaysOnly()
        {
            CreateSettings();
            XmlHelper.AutoLoginPara para = new XmlHelper.AutoLoginPara();
            para.AutoLoginFlag = "1";
            para.username = "+8613800000001";
            para.password = "abc123";
            XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, para, "1.0.0.0");
            XmlHelper.AutoLoginPara saved = Read();
            Assert.Equal("1", saved.AutoLoginFlag);
            Assert.Equal("abc123", saved.password);

            // Backdates LastLoginTime of row ID '0' by sixteen days, one past the fifteen the test
            // name allows, so the next read must return empty credentials.
            Func.databasecfg.ExecuteNonQuery("update " + Func.SettingTablename + " set LastLoginTime=@t where ID='0'",
                new[] { new SQLiteParameter("@t", DateTime.Now.AddDays(-16).ToString("yyyy-MM-dd")) });
            XmlHelper.AutoLoginPara expired = Read();
            Assert.Equal("", expired.username);
            Assert.Equal("", expired.password);
        }

        [Fact]
        public void LogOutSkipsAutoLoginOnceAndSuppressedUpdateIsKept()
        {
            CreateSettings();
            XmlHelper.AutoLoginPara para = new XmlHelper.AutoLoginPara();
            para.AutoLoginFlag = "1";
            para.username = "+8613800000001";
            para.password = "abc123";
            XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, para, "1.0.0.0");
            // UpdateAutoLogin sets the flag to "2" and clears the saved password, so the next
            // start skips auto-login once.
            XmlHelper.UpdateAutoLogin(Func.SettingTablename, Func.databasecfg);
            XmlHelper.AutoLoginPara next = Read();
            Assert.Equal("2", next.AutoLoginFlag);
            Assert.Equal("", next.password);

            // The update flag and compare version are stored exactly as given and read back
            // unchanged.
            XmlHelper.SetUpdateFlag(Func.SettingTablename, Func.databasecfg, "9.9.9.9", "4");
            XmlHelper.AutoLoginPara flags = Read();
            Assert.Equal("4", flags.UpdateFlag);
            Assert.Equal("9.9.9.9", flags.CompareVersion);
        }

        [Fact]
        public void AccountLoggedInHereIsRefusedUntilItLogsOut()
        {
            CreateSettings();
            XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, "100001", "+8613800000001");
            // The first argument picks the lookup: 0 checks the phone number and 1 checks the
            // member id, and both find the marked account until DeleteLogin removes it.
            Assert.True(Func.GetIfLogin(0, "+8613800000001"));
            Assert.True(Func.GetIfLogin(1, "100001"));
            XmlHelper.DeleteLogin(Func.SettingTablename, Func.databasecfg, "100001", "+8613800000001");
            Assert.False(Func.GetIfLogin(0, "+8613800000001"));
        }
    }
}
