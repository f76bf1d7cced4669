using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace ControlLibrary
{
    public static class Libs
    {
        // started from a Store package install (WindowsApps)
        public static bool GetStoreLocal(string exePath, string key, out string applicationID)
        {
            applicationID = Environment.GetEnvironmentVariable(key) ?? string.Empty;
            return exePath.Contains(@"\WindowsApps\", StringComparison.OrdinalIgnoreCase);
        }

        // an arg that starts with url (the Store start) holds the switches, URL-escaped
        public static List<string> ArgumentSplit(string[] args, string url, out string udata)
        {
            List<string> cmds = new List<string>();
            udata = string.Empty;

            foreach (string arg in args)
            {
                if (arg.StartsWith(url, StringComparison.OrdinalIgnoreCase))
                {
                    udata = Uri.UnescapeDataString(arg.Substring(url.Length));
                    cmds.AddRange(udata.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                else
                {
                    cmds.Add(arg);
                }
            }
            return cmds;
        }

        public static bool CopyModuleIcon(string path, string packUri, bool fOverwrite)
        {
            if (!fOverwrite && File.Exists(path))
            {
                return true;
            }

            try
            {
                using (Stream stream = Application.GetResourceStream(new Uri(packUri)).Stream)
                using (FileStream file = File.Create(path))
                {
                    stream.CopyTo(file);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int CheckValue(string value, int def)
        {
            return int.TryParse(value, out int result) ? result : def;
        }

        public static bool CheckValue(string value, bool def)
        {
            return bool.TryParse(value, out bool result) ? result : def;
        }
    }
}
