/*
 * Runs a tray utility built around two Settings flags, Sleep and Saver. App.OnStartup finds the
 * work folder, reads culture and sleep/saver switches, and allows only one running copy. It then
 * loads Settings, lays the switches over them and shows MainWindow. MainWindow builds the tray
 * icon and menu, passes Sleep to Suppresses.Saver and, while Saver is on, calls Suppresses.Display
 * from a timer. Menu clicks flip the flags, add or remove a startup-folder shortcut, or show the
 * About dialog; settings are saved on close and the single-instance hold is released on exit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using ControlLibrary;
using static ControlLibrary.ColorTheme;
using StopSleeping.Properties;
using System.Reflection;
using System.Windows.Media.Imaging;
using static ControlLibrary.Win32API;
using System.Windows.Interop;
using static ControlLibrary.DpiHelper;
using static ControlLibrary.Libs;
using static ControlLibrary.ShortCut;

namespace StopSleeping
{
    public partial class App : Application
    {
        /// <summary>
        /// Set once in OnStartup from GetStoreLocal; it decides both whether the icon is copied and
        /// how the startup shortcut is built.
        /// </summary>
        public static bool StoreApp { get; private set; } = false;
        /// <summary>
        /// Folder holding Setting.xml and the copied icon; empty until OnStartup fills it, so
        /// Settings and ModuleIcon depend on OnStartup having run that step.
        /// </summary>
        public static string WorkPath { get; private set; } = string.Empty;
        public static VersionInfo VerInfo { get; private set; } = new VersionInfo(Assembly.GetExecutingAssembly());
        public const string ModuleIconUri = "pack://application:,,,/Resources/StopSleeping.ico";
        /// <summary>
        /// Recomputed on every read; whether this file exists is what the tray startup item shows
        /// as checked.
        /// </summary>
        public static string StartupFile { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "StopSleeping.lnk"); } }
        public static string ModuleIcon { get { return Path.Combine(WorkPath, "StopSleeping.ico"); } }

        /// <summary>
        /// Prefix the store-mode shortcut puts before its switch; OnStartup also hands it to
        /// ArgumentSplit.
        /// </summary>
        public const string ArgsURL = "stopsleeping-args:";
        /// <summary>
        /// Key given to CheckCurrent to detect another running copy.
        /// </summary>
        private const string MxKey = "MELVOLIA.StopSleeping";
        /// <summary>
        /// Holds the single-instance check from OnStartup until Close in OnExit.
        /// </summary>
        private CurrentApp _currentApp = new CurrentApp();

        protected override void OnStartup(StartupEventArgs e)
        {
            // Per-monitor DPI awareness is requested before base.OnStartup and before any window
            // exists; the return value is discarded.
            _ = SetProcessDpiAwarenessContext(DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2);

            base.OnStartup(e);

            // The applicationID found by the store check feeds GetFilePath, so WorkPath can only
            // be resolved after StoreApp.
            StoreApp = GetStoreLocal(Environment.GetCommandLineArgs()[0], "STORE_PACKAGE_ID", out string applicationID);
            WorkPath = AssemblyData.GetFilePath(Assembly.GetExecutingAssembly(), applicationID);

            string culName = string.Empty;
            // -1 means the switch was not given; 0 or 1 are applied over the loaded settings
            // further down.
            int sleep = -1, saver = -1;

            foreach (string cmd in ArgumentSplit(e.Args, ArgsURL, out _))
            {
                // Matching ignores case, unknown switches are skipped, and a later duplicate wins,
                // so /sleep1 /sleep0 ends with sleep = 0.
                switch (cmd.ToLower())
                {
                    case "/ja": culName = "ja-JP"; break;
                    case "/en": culName = "en-US"; break;
                    case "/sleep1": sleep = 1; break;
                    case "/saver1": saver = 1; break;
                    case "/sleep0": sleep = 0; break;
                    case "/saver0": saver = 0; break;
                }
            }

            // Culture is set before the single-instance check so the warning below is already
            // shown in the chosen language.
            StopSleeping.Properties.Resources.Culture = Lang.SetCultureInfo(culName);

            DllHook(fWin: false, fUWP: true);

            // If another copy holds MxKey, warn and shut down before settings load or any window
            // opens; OnExit still runs Close and DllFree.
            if (!_currentApp.CheckCurrent(MxKey, string.Empty, true))
            {
                _ = MessageBox.Show(StopSleeping.Properties.Resources.W_RUN, StopSleeping.Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                Current.Shutdown();
                return;
            }

            if (StoreApp)
            {
                // In store mode the icon is copied into WorkPath so the startup shortcut has an
                // icon file to point at.
                _ = CopyModuleIcon(ModuleIcon, ModuleIconUri, false);
            }

            Settings.Default.LoadSetting();

            // Overrides come after LoadSetting so switches beat Setting.xml: saved Sleep=True plus
            // /sleep0 starts with Sleep false, and that value is written back when the window
            // closes.
            if (0 <= sleep)
            {
                Settings.Default.Sleep = (1 == sleep);
            }

            if (0 <= saver)
            {
                Settings.Default.Saver = (1 == saver);
            }

            // MainWindow reads Settings in its constructor, so it must be created after the
            // overrides.
            MainWindow main = new MainWindow();
            main.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _currentApp.Close();

            DllFree();

            base.OnExit(e);
        }

        /// <summary>
        /// With fDel true the shortcut is removed, and a missing file or failed delete is ignored;
        /// otherwise a shortcut is created that relaunches with the current language switch.
        /// </summary>
        public static void StartupShortcut(bool fDel)
        {
            if (fDel)
            {
                if (File.Exists(StartupFile))
                {
                    try
                    {
                        File.Delete(StartupFile);
                    }
                    catch (Exception)
                    { }
                }
                return;
            }

            // LCID 1041 (Japanese) gives /ja; every other culture falls back to /en.
            string arg = (StopSleeping.Properties.Resources.Culture.LCID == 1041) ? "/ja" : "/en";
            Param param = new Param
            {
                description = StopSleeping.Properties.Resources.Title,
            };

            if (StoreApp)
            {
                // Store mode launches through cmd.exe with the URL form, e.g. /c start
                // stopsleeping-args:/en, in a minimized, non-activated window, using the icon
                // copied in OnStartup.
                param.targetPath = "cmd.exe";
                param.arguments = $"/c start {ArgsURL}{arg}";
                param.iconpath = ModuleIcon;
                param.style = (int)ShowWindowCommands.SW_SHOWMINNOACTIVE;
            }
            else
            {
                // Outside store mode only the switch is set on Param here.
                param.arguments = arg;
            }
            Create(StartupFile, param);
        }

        public static void AboutDlg(IntPtr hwnd)
        {
            // Places a 260x260 box at the bottom-right of the primary screen after dividing the
            // screen size by the scale factor; a 1920-wide screen at scale 1.5 with Left 0 gives
            // left = 1280 - 260 = 1020.
            float scale = GetDisplayScaleFactor(hwnd);
            Rect rc = GetPrimaryScreen();    // プライマリスクリーン
            int width = 260;
            int height = 260;
            double left = rc.Left + rc.Width / scale - width;
            double top = rc.Top + rc.Height / scale - height;
            Rect ps = new Rect(left, top, width, height);
            // VerInfo is shared static state, so these fields are overwritten on every call before
            // the dialog receives it.
            VerInfo.Title = StopSleeping.Properties.Resources.Title + " Version " + VerInfo.VersionStr;
            VerInfo.VectorUrl = "https://www.vector.co.jp/soft/winnt/util/se525408.html";
            VerInfo.Copyright = "Copyright 2023-2026.";
            VerInfo.IconImage = new BitmapImage(new Uri(ModuleIconUri));
            VerInfo.Field = ps;

            AboutDialog about = new AboutDialog(VerInfo);
            _ = about.ShowDialog(hwnd);
        }
    }

    public partial class MainWindow : Window
    {
        /// <summary>
        /// True while the About dialog is being shown; it guards Tray_Version_Click and disables
        /// the version menu item.
        /// </summary>
        private bool _version;
        /// <summary>
        /// Read fresh on each use and only meaningful once the window has an HWND, which is why it
        /// is first used from Loaded.
        /// </summary>
        private IntPtr Handle => new WindowInteropHelper(this).Handle;
        private ColorTheme _theme = new ColorTheme();
        /// <summary>
        /// Tray icon; its ContextMenu is replaced whenever WndProc sees a theme change.
        /// </summary>
        private NotifyIconMsg.NotifyIconEx? _notify = null;
        /// <summary>
        /// Runs only while Saver is on; each 30-second tick calls Suppresses.Display.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer();

        public MainWindow()
        {
            InitializeComponent();
            Loaded += MainWindow_Loaded;

            Title = StopSleeping.Properties.Resources.Title;

            _timer.Interval = new TimeSpan(0, 0, 30);
            _timer.Tick += timer_Tick;

            // Uses the Settings that OnStartup has already loaded and overridden.
            Suppresses.Saver(Settings.Default.Sleep);

            if (Settings.Default.Saver)
            {
                _timer.Start();
            }

            _notify = new NotifyIconMsg.NotifyIconEx(new Uri(App.ModuleIconUri), Title, TrayMenu());
        }

        /// <summary>
        /// Item Names are the keys Tray_MenuOpening switches on, so a renamed item needs the same
        /// change there; check marks are left unset here and filled in on each opening.
        /// </summary>
        private ContextMenu TrayMenu()
        {
            ContextMenu menu = new ContextMenu();
            menu.Opened += Tray_MenuOpening;

            MenuItem item = new MenuItem();
            item.Header = StopSleeping.Properties.Resources.M_Sleep;
            item.Name = "sleep";
            item.Click += Tray_Sleep_Click;
            menu.Items.Add(item);

            item = new MenuItem();
            item.Header = StopSleeping.Properties.Resources.M_Saver;
            item.Name = "saver";
            item.Click += Tray_Saver_Click;
            menu.Items.Add(item);

            item = new MenuItem();
            item.Header = StopSleeping.Properties.Resources.M_Startup;
            item.Name = "startup";
            item.Click += Tray_Startup_Click;
            menu.Items.Add(item);

            menu.Items.Add(new Separator());

            item = new MenuItem();
            item.Header = ControlLibrary.Properties.Resources.M_Version;
            item.Name = "version";
            item.Click += Tray_Version_Click;
            Image img = new Image();
            img.Source = this.FindResource("Help") as BitmapImage;
            img.Width = img.Height = 16;
            item.Icon = img;
            menu.Items.Add(item);

            menu.Items.Add(new Separator());

            item = new MenuItem();
            item.Header = StopSleeping.Properties.Resources.M_Exit;
            item.Name = "exit";
            item.Click += Tray_Exit_Click;
            img = new Image();
            img.Source = this.FindResource("Close") as BitmapImage;
            img.Width = img.Height = 16;
            item.Icon = img;
            menu.Items.Add(item);

            return menu;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Theme setup and the message hook wait for Loaded because Handle needs the window's
            // HWND.
            _theme.Setup(null, fWin: false, fUWP: true, fTray: false);

            HwndSource.FromHwnd(Handle)?.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // When CheckTheme reports a theme change the tray menu is rebuilt from scratch; the
            // message is marked handled but zero is always returned.
            if (_theme.CheckTheme(this, msg, lParam, fTray: false))
            {
                _notify!.ContextMenu = TrayMenu();
                handled = true;
            }
            return IntPtr.Zero;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Saves the flags, command-line overrides included, then removes the tray icon.
            Settings.Default.SaveSetting();
            _notify?.Dispose();

            base.OnClosing(e);
        }

        private void Tray_MenuOpening(object sender, RoutedEventArgs e)
        {
            if (sender is not ContextMenu menu)
                return;

            // Check marks are refreshed on each opening from current state: Settings for sleep and
            // saver, the shortcut file on disk for startup.
            foreach (var item in menu.Items)
            {
                if (item is MenuItem mi)
                {
                    switch (mi.Name)
                    {
                        case "sleep":
                            mi.IsCheckable = true;
                            mi.IsChecked = Settings.Default.Sleep;
                            break;

                        case "saver":
                            mi.IsCheckable = true;
                            mi.IsChecked = Settings.Default.Saver;
                            break;

                        case "startup":
                            mi.IsCheckable = true;
                            mi.IsChecked = File.Exists(App.StartupFile);
                            break;

                        case "version":
                            mi.IsEnabled = !_version;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        private void timer_Tick(object? sender, EventArgs e)
        {
            Suppresses.Display();
        }

        /// <summary>
        /// Flips Sleep and passes the new value to Suppresses.Saver; the Saver timer is left as it
        /// is.
        /// </summary>
        private void Tray_Sleep_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.Sleep = !Settings.Default.Sleep;

            Suppresses.Saver(Settings.Default.Sleep);
        }

        private void Tray_Saver_Click(object sender, RoutedEventArgs e)
        {
            // Flips Saver and starts or stops the 30-second timer to match.
            Settings.Default.Saver = !Settings.Default.Saver;

            if (Settings.Default.Saver)
            {
                _timer.Start();
            }
            else
            {
                _timer.Stop();
            }
        }

        private void Tray_Startup_Click(object sender, RoutedEventArgs e)
        {
            // Being checkable, the item has already toggled before Click fires, so IsChecked is
            // the wanted state: checked creates the shortcut, unchecked deletes it.
            bool fCreate = (sender as MenuItem)!.IsChecked;
            App.StartupShortcut(!fCreate);
        }

        private void Tray_Exit_Click(object sender, RoutedEventArgs e)
        {
            // Passes false to Suppresses.Saver before shutting down.
            Suppresses.Saver(false);

            Application.Current.Shutdown();
        }

        public void Tray_Version_Click(object sender, RoutedEventArgs e)
        {
            // A second click while the dialog is up returns without opening another.
            if (_version)
                return;

            _version = true;
            App.AboutDlg(Handle);
            _version = false;
        }
    }
}
