using System;
using System.IO;
using System.Reflection;
using ControlLibrary;
using Xunit;

namespace StopSleeping.Tests
{
    // What App.OnStartup and Settings rest on, through ControlLibrary as the program calls it
    public class StartupTests
    {
        private const string ArgsURL = "stopsleeping-args:";

        [Fact]
        public void Switches_AreTakenPlainOrFromTheStoreUrl()
        {
            Assert.Equal(new[] { "/ja", "/sleep1" }, Libs.ArgumentSplit(new[] { "/ja", "/sleep1" }, ArgsURL, out string udata));
            Assert.Equal(string.Empty, udata);

            Assert.Equal(new[] { "/en", "/saver0" }, Libs.ArgumentSplit(new[] { ArgsURL + "/en%20/saver0" }, ArgsURL, out udata));
            Assert.Equal("/en /saver0", udata);
        }

        [Fact]
        public void SettingValue_ThatDoesNotParse_KeepsTheDefault()
        {
            Assert.Equal(10203, Libs.CheckValue("10203", 0));
            Assert.Equal(7, Libs.CheckValue("x", 7));
            Assert.False(Libs.CheckValue("False", true));
            Assert.True(Libs.CheckValue("1", true));
        }

        [Fact]
        public void Language_JaGives1041_AndEmptyNeverNull()
        {
            Assert.Equal(1041, Lang.SetCultureInfo("ja-JP").LCID);
            Assert.NotNull(Lang.SetCultureInfo(string.Empty));
        }

        [Fact]
        public void SingleCopy_SecondStartIsRefused_UntilTheFirstCloses()
        {
            string name = "StopSleeping.Tests." + Guid.NewGuid().ToString("N");
            CurrentApp first = new CurrentApp();
            CurrentApp second = new CurrentApp();

            Assert.True(first.CheckCurrent(name, string.Empty, true));
            Assert.False(second.CheckCurrent(name, string.Empty, true));
            second.Close();
            first.Close();
            Assert.True(second.CheckCurrent(name, string.Empty, true));
            second.Close();
        }

        [Fact]
        public void WorkPath_OutsideTheStore_IsTheAssemblyFolder()
        {
            Assert.True(Libs.GetStoreLocal(@"C:\Program Files\WindowsApps\StopSleeping_1.0.0.0_x64\StopSleeping.exe", "STOPSLEEPING_TESTS_UNSET", out _));
            Assert.False(Libs.GetStoreLocal(@"C:\Tools\StopSleeping\StopSleeping.exe", "STOPSLEEPING_TESTS_UNSET", out string applicationID));

            Assembly assembly = typeof(StartupTests).Assembly;
            Assert.Equal(Path.GetDirectoryName(assembly.Location), AssemblyData.GetFilePath(assembly, applicationID));
        }
    }
}
