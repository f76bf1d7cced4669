using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Navigation;

namespace ControlLibrary
{
    public partial class AboutDialog : Window
    {
        private readonly VersionInfo _info;

        public AboutDialog(VersionInfo info)
        {
            InitializeComponent();
            _info = info;
            DataContext = info;
        }

        // owned by owner, placed on VersionInfo.Field, modal
        public bool? ShowDialog(IntPtr owner)
        {
            new WindowInteropHelper(this).Owner = owner;
            Left = _info.Field.Left;
            Top = _info.Field.Top;
            Width = _info.Field.Width;
            Height = _info.Field.Height;
            return ShowDialog();
        }

        private void Link_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            _ = Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
