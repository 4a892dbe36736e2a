/*
 * Tests the line-joining helper, the in-use check and uninstall-entry cleaning; the last test
 * writes a real key under HKLM, so it needs write rights there.
 */
using System.IO;
using Microsoft.Win32;
using RegistryCleanup;
using TrojanScanning;
using Xunit;

public class Tests
{
    [Fact]
    public void StringsToStringEndsEveryLineWithCrlf()
    {
        // A null element still gives an empty line ending in CRLF.
        Assert.Equal("a\r\n\r\nb\r\n", CommonHelper.StringsToString(new string[] { "a", null, "b" }));
    }

    [Fact]
    public void IsFileInUse()
    {
        string path = Path.GetTempFileName();
        Assert.False(UninstallEntryCleaner.IsFileInUse(path));
        using (new FileStream(path, FileMode.Open))
        {
            Assert.True(UninstallEntryCleaner.IsFileInUse(path));
        }
        File.Delete(path);
        // A deleted file also counts as in use.
        Assert.True(UninstallEntryCleaner.IsFileInUse(path));
    }

    [Fact]
    public void CleanUninstallEntriesDeletesMatchingValue()
    {
        string path = Path.GetTempFileName();
        string other = Path.GetTempFileName();
        string entry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\antivirustestentry";
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(entry))
        {
            key.SetValue("InstallLocation", path);
        }
        try
        {
            UninstallEntryCleaner cleaner = new UninstallEntryCleaner();
            // A path that matches an entry's InstallLocation clears that value.
            Assert.Equal("系统修复成功", cleaner.CleanUninstallEntries(path));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(entry))
            {
                Assert.Null(key.GetValue("InstallLocation"));
            }
            // A path that matches no entry makes the cleaner delete the file itself.
            Assert.Equal("威胁删除成功", cleaner.CleanUninstallEntries(other));
            Assert.False(File.Exists(other));
        }
        finally
        {
            // This runs even when an assertion fails, so the test key and file are removed.
            Registry.LocalMachine.DeleteSubKeyTree(entry);
            File.Delete(path);
        }
    }
}
