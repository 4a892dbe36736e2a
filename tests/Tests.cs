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
        Assert.True(UninstallEntryCleaner.IsFileInUse(path));
    }

    [Fact]
    public void CleanUninstallEntriesDeletesMatchingValue()
    {
        string name = "antivirustestentry";
        string uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(uninstall + "\\" + name))
        {
            key.SetValue(name, "x");
        }
        try
        {
            Assert.Equal("系统修复成功", new UninstallEntryCleaner().CleanUninstallEntries(name));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstall + "\\" + name))
            {
                Assert.Null(key.GetValue(name));
            }
        }
        finally
        {
            Registry.LocalMachine.DeleteSubKeyTree(uninstall + "\\" + name);
        }
    }

    [Fact]
    public void CleanUninstallEntriesDeletesThreatFile()
    {
        string path = Path.GetTempFileName();
        Assert.Equal("威胁删除成功", new UninstallEntryCleaner().CleanUninstallEntries(path));
        Assert.False(File.Exists(path));
    }
}
