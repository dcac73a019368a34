// Stand-in for the ZipUtility helper: zips and unzips files with System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Zip replaces any archive already at the output path and skips directories and paths that do not
/// exist; UnzipFile creates directory entries as folders and logs any exception, returning false
/// instead of throwing.
/// </summary>
public static class ZipUtility
{
    // Each existing file of the list goes into the archive under its own name.
    public static bool Zip(string[] fileOrDirectoryArray, string outputPathName, string password = null, Action<string> zipCallback = null)
    {
        if (fileOrDirectoryArray == null || string.IsNullOrEmpty(outputPathName))
            return false;
        if (File.Exists(outputPathName))
            File.Delete(outputPathName);
        using (ZipArchive archive = ZipFile.Open(outputPathName, ZipArchiveMode.Create))
        {
            foreach (string path in fileOrDirectoryArray)
            {
                if (!File.Exists(path))
                    continue;
                archive.CreateEntryFromFile(path, Path.GetFileName(path));
                if (zipCallback != null)
                    zipCallback(path);
            }
        }
        return true;
    }

    // Extracts every entry into outputPath, overwriting files that are already there.
    public static bool UnzipFile(string filePathName, string outputPath, string password = null, Action<string> unzipCallback = null)
    {
        if (!File.Exists(filePathName))
            return false;
        try
        {
            Directory.CreateDirectory(outputPath);
            using (ZipArchive archive = ZipFile.OpenRead(filePathName))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.GetFullPath(Path.Combine(outputPath, entry.FullName));
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                    if (unzipCallback != null)
                        unzipCallback(target);
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            Console.WriteLine("Unzip failed: " + filePathName + " " + ex.Message);
            return false;
        }
    }
}
