using System;

namespace ControlLibrary
{
    public static class ShortCut
    {
        public class Param
        {
            public string description = string.Empty;
            public string targetPath = string.Empty;
            public string arguments = string.Empty;
            public string iconpath = string.Empty;
            public int style = 1;   // SW_SHOWNORMAL
        }

        // writes the .lnk through WScript.Shell
        public static void Create(string path, Param param)
        {
            try
            {
                dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true)!)!;
                dynamic link = shell.CreateShortcut(path);
                link.TargetPath = string.IsNullOrEmpty(param.targetPath) ? Environment.ProcessPath : param.targetPath;
                link.Arguments = param.arguments;
                link.Description = param.description;
                link.WindowStyle = param.style;
                if (!string.IsNullOrEmpty(param.iconpath))
                {
                    link.IconLocation = param.iconpath;
                }
                link.Save();
            }
            catch (Exception)
            { }
        }
    }
}
