using System;
using System.IO;
using System.Reflection;

namespace ControlLibrary
{
    public static class AssemblyData
    {
        // the work folder: LocalApplicationData\applicationID for the Store app
        public static string GetFilePath(Assembly assembly, string applicationID)
        {
            if (string.IsNullOrEmpty(applicationID))
            {
                return Path.GetDirectoryName(assembly.Location) ?? string.Empty;
            }

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationID);
            _ = Directory.CreateDirectory(path);
            return path;
        }
    }
}
