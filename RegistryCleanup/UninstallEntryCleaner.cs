/*
 * Reads registry key paths from zcb.ini and scans each key's subkeys under HKEY_LOCAL_MACHINE,
 * removing the InstallLocation value from any subkey whose InstallLocation contains the given
 * path. If at least one value was removed it reports a repair; otherwise it deletes the file at
 * that path. A static helper tests whether a file can be opened exclusively.
 */
namespace RegistryCleanup {
    using System;
    using System.Text;
    using System.IO;
    using Microsoft.Win32;
    public class UninstallEntryCleaner {
        private RegistryKey entryKey = null; //节点变量  
        private string entryInstallLocation = "";
        public static string installLocation = "";
        private int repaired = 0;
        public string CleanUninstallEntries(string filePath) {
            // Each line of zcb.ini is a key path under HKEY_LOCAL_MACHINE. The file is resolved
            // against the program folder, not the current working directory, and decoded with the
            // system ANSI code page.
            string[] keyPaths = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zcb.ini"), Encoding.Default);
            int keyPathCount = keyPaths.Length;
            string keyPath = "";
            // Reset on every call so an earlier call's match cannot suppress this call's file
            // deletion.
            repaired = 0;
            for (int i = 0; i < keyPathCount; i++) {
                keyPath = keyPaths[i];
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(keyPath, false); //打开本机软件注册表节点  
                if (regkey != null) {
                    foreach (string subkey in regkey.GetSubKeyNames()) { //遍历所有节点  
                        this.entryKey = regkey.OpenSubKey(subkey, true); //打开每个节点  
                        // Convert.ToString turns a missing value into an empty string, so Contains
                        // below cannot throw on entries without InstallLocation.
                        this.entryInstallLocation = Convert.ToString(entryKey?.GetValue("InstallLocation"));
                        if (entryKey != null) {
                            installLocation = filePath;
                            // Matches against the entry's InstallLocation value.
                            if (this.entryInstallLocation.Contains(installLocation)) {
                                entryKey.DeleteValue("InstallLocation");
                                repaired = 1;
                            }
                            entryKey.Close();
                        }
                    }
                    regkey.Close();
                }
            }
            // Example: filePath "C:\App" matches InstallLocation "C:\App\x", so that value is
            // removed and the file is kept.
            if (repaired == 1) {
                return "系统修复成功";
            } else {
                File.Delete(filePath);
                return "威胁删除成功";
            }
        }
        /// <summary>
        /// 判断文件是否被使用
        /// </summary>
        public static bool IsFileInUse(string fileName) {
            // Any open failure, including a missing file, counts as in use; FileShare.None makes
            // the open fail while another handle exists.
            bool inUse = true;
            FileStream fs = null;
            try {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                inUse = false;
            } catch {
            } finally {
                if (fs != null) {
                    fs.Close();
                }
            }
            return inUse;
        }
    }
}
