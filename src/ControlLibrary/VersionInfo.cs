using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace ControlLibrary
{
    public class VersionInfo
    {
        public string VersionStr { get; }
        public int VersionNum { get; }
        public string Title { get; set; } = string.Empty;
        public string VectorUrl { get; set; } = string.Empty;
        public string Copyright { get; set; } = string.Empty;
        public ImageSource? IconImage { get; set; }
        public Rect Field { get; set; }

        public VersionInfo(Assembly assembly)
        {
            Version version = assembly.GetName().Version ?? new Version(0, 0, 0);
            VersionStr = $"{version.Major}.{version.Minor}.{version.Build}";
            VersionNum = (version.Major * 100 + version.Minor) * 100 + version.Build;
        }
    }
}
