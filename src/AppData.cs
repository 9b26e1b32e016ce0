/*
 * Builds paths under a per-user application data folder named by FolderName. It creates the
 * folders on demand, so callers can open files there without checking first.
 */
using System.IO;

namespace Wassapp
{
  public class AppData
  {
    static string FolderName = "Wassapp";
    static string AppFolder =
      Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), FolderName);

    public static string GetPath(string path)
    {
      if (!Directory.Exists(AppFolder))
        Directory.CreateDirectory(AppFolder);

      return Path.Combine(AppFolder, path);
    }

    /// <summary>
    /// Joins each segment in order onto the app folder and creates the whole nested path. With no
    /// segments it returns the app folder itself.
    /// </summary>
    public static string GetDirectory(params string[] paths)
    {
      string path = AppFolder;
      foreach (var p in paths)
        path = Path.Combine(path, p);

      if (!Directory.Exists(path))
        Directory.CreateDirectory(path);

      return path;
    }

    public static FileStream OpenFile(string path, FileMode mode)
    {
      return File.Open(GetPath(path), mode);
    }
  }
}
