using System;
using System.Linq;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Models.Windows;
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
    }
}
