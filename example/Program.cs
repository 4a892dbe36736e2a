/*
 * For each command-line path, prints whether it is in use and the result of cleaning uninstall
 * entries for it.
 */
using System;
using RegistryCleanup;
using TrojanScanning;

class Program
{
    static void Main(string[] args)
    {
        String[] lines = new String[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            // The in-use check runs before cleaning, so it shows the file's state before any
            // deletion.
            String inUse = UninstallEntryCleaner.IsFileInUse(args[i]) ? " (in use)" : "";
            lines[i] = args[i] + inUse + " " + new UninstallEntryCleaner().CleanUninstallEntries(args[i]);
        }
        Console.Write(CommonHelper.StringsToString(lines));
    }
}
