using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.ViewModels.Windows;
using Stylet;
using WindowsInput.Events;
using WindowsInput.Events.Sources;
using Xunit;

namespace EfficiencyTool.Tests.App
{
    public class FirstStartTests
    {
        [Fact]
        public void FirstShowOfThePanelSeedsTheDefaultActionsAndASeededLinkRuns()
        {
            var main = AppSession.Main;
            GlobalVariable.UserName = "first-" + Guid.NewGuid().ToString("N");
            GlobalVariable.IsFirstShowMainWindow = true;
            try
            {
                main.ShowMainWindow(100, 100);
            }
            catch (NotImplementedException)
            {
                // The first-start report reads the processor through WMI, which Mono lacks; the
                // default set is stored before it.
            }

            var defaults = new ActionInfoSqliteHelper().GetActionsByProcessName("default1");
            Assert.Equal(12, defaults.Count);
            Assert.Equal(Enumerable.Range(0, 12), defaults.Select(x => x.Index));

            // The link opens in the browser; here no browser starts, and the failure names the
            // address the step read.
            var link = defaults.Single(x => x.Title == "ZendeLio");
            main.ExcuteActionCmd(new MainActionInfo { Id = link.Id, Title = link.Title });
            Assert.True(AppSession.WaitFor(() => AppSession.Log().Contains("https://www.zendelio.example/")));
        }

        [Fact]
        public void AFreshInstallStartsWithTheDefaultSettings()
        {
            _ = AppSession.Login;
            // A fresh install: nobody signed in and nothing in the settings table.
            SqLiteHelperBase.GetCommon().Execute("delete from Config");
            GlobalVariable.UserName = string.Empty;

            new LoginViewModel(AppSession.WindowManager, new EventAggregator());

            var config = new ConfigSqliteHelper();
            Assert.Equal("True", config.GetConfigByKey(ConfigKey.IsShowRun)?.Value);
            Assert.Equal("True", config.GetConfigByKey(ConfigKey.MiddleDown)?.Value);
        }

        [Fact]
        public void AtStartTheStoredActionHotkeyAndQuickLaunchKeyAreListenedTo()
        {
            AppSession.NewPanel();
            var slot = AppSession.Slot(1, 3);
            var file = Path.Combine(TestEnvironment.NewFolder(), "started.txt");
            AppSession.Fill(slot, "Keyed", ActionCategory.Base, AppSession.WriteFile(file, "at start"));
            var helper = new ActionInfoSqliteHelper();
            var row = helper.GetActionById(slot.Id);
            row.Hotkey = "F7";
            helper.Update(row);
            new ConfigSqliteHelper().InsertOrReplace(new Config { Key = ConfigKey.QuickLaunch.ToString(), Value = "F4" });

            // The next start, on the same data (an aggregator of its own keeps it apart).
            new LoginViewModel(AppSession.WindowManager, new EventAggregator());
            var keyboard = (KeyboardEventSource)GlobalVariable.Keyboard;
            keyboard.Feed(KeyCode.F7, true);
            keyboard.Feed(KeyCode.F7, false);
            Assert.True(AppSession.WaitFor(() => File.Exists(file) && File.ReadAllText(file) == "at start"));

            // QuickLaunch opens the panel; under Mono that stops at its first check, whether the
            // screenshot window (WPF) is up.
            Assert.Contains("IsScreenshot", Record.Exception(() => keyboard.Feed(KeyCode.F4, true))?.Message);
        }

        [Fact]
        public void SeededCalculatorAndUninstallRunTheirCommandInAHiddenConsole()
        {
            // A console of this test's own stands first on the path and writes down what it is
            // given.
            var bin = TestEnvironment.NewFolder();
            var given = Path.Combine(bin, "given.txt");
            var console = Path.Combine(bin, "cmd.exe");
            File.WriteAllText(console, "#!/bin/sh\necho \"$@\" >> '" + given + "'\n");
            Process.Start("chmod", "+x \"" + console + "\"").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            try
            {
                var main = AppSession.Main;
                GlobalVariable.UserName = "first-" + Guid.NewGuid().ToString("N");
                GlobalVariable.IsFirstShowMainWindow = true;
                try
                {
                    main.ShowMainWindow(100, 100);
                }
                catch (NotImplementedException)
                {
                }

                var defaults = new ActionInfoSqliteHelper().GetActionsByProcessName("default1");
                foreach (var title in new[] { "Calculator", "Uninstall" })
                {
                    var row = defaults.Single(x => x.Title == title);
                    main.ExcuteActionCmd(new MainActionInfo { Id = row.Id, Title = row.Title });
                }
                Assert.True(AppSession.WaitFor(() => File.Exists(given) && File.ReadAllText(given).Contains("/c appwiz.cpl")));
                Assert.Contains("/c calc.exe", File.ReadAllText(given));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
