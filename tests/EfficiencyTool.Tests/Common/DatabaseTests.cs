using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using Xunit;

namespace EfficiencyTool.Tests.Common
{
    /// <summary>
    /// The local database as App creates it at start.
    /// </summary>
    public class DatabaseTests
    {
        static DatabaseTests()
        {
            // Touching Root prepares the test environment before any table is created.
            _ = TestEnvironment.Root;
            new ConfigSqliteHelper().CreateTable();
            new ActionInfoSqliteHelper().CreateTable();
            new UsedActionRecordSqLiteHelper().CreateTable();
            new GlobalStateInfoSqliteHelper().CreateTable();
        }

        public DatabaseTests()
        {
            // An empty name means no user is logged in. Tests that set a user would otherwise leak
            // it to the next.
            GlobalVariable.UserName = string.Empty;
        }

        private static ActionInfo NewAction(string process, int index) => new ActionInfo
        {
            Id = Guid.NewGuid().ToString(),
            ProcessName = process,
            Index = index,
            Title = "t" + index,
            Json = "[]"
        };

        [Fact]
        public void ActionsAreStoredFoundUpdatedAndDeleted()
        {
            var helper = new ActionInfoSqliteHelper();
            var process = Guid.NewGuid().ToString();
            var second = NewAction(process, 2);
            var first = NewAction(process, 1);
            // Insert returns the number of rows written.
            Assert.Equal(1, helper.Insert(second));
            Assert.Equal(1, helper.Insert(first));

            // The listing is ordered by Index, not by insertion, so the later-inserted first comes
            // first.
            Assert.Equal(new[] { first.Id, second.Id }, helper.GetActionsByProcessName(process).Select(x => x.Id));

            second.Title = "changed";
            helper.Update(second);
            ActionInfoSqliteHelper.ActionIds.Clear();
            Assert.Equal("changed", helper.GetActionById(second.Id).Title);

            helper.DeleteActions(new List<ActionInfo> { first, second });
            Assert.Empty(helper.GetActionsByProcessName(process));
            Assert.Null(helper.GetActionById(first.Id));
        }

        [Fact]
        public void CacheOnlyChangesReachTheDatabaseOnlyWhenWrittenBack()
        {
            var helper = new ActionInfoSqliteHelper();
            var action = NewAction(Guid.NewGuid().ToString(), 0);
            // With true, the insert reaches only the cache: the same instance comes back, yet the
            // table lists nothing.
            helper.Insert(action, true);
            Assert.Same(action, helper.GetActionById(action.Id));
            Assert.Empty(helper.GetActionsByProcessName(action.ProcessName));

            helper.UpdateCacheToSQLite(action.Id);
            Assert.Single(helper.GetActionsByProcessName(action.ProcessName));
        }

        [Fact]
        public void StateAccessInfoIsKeptInTheExtendedFields()
        {
            var helper = new ActionInfoSqliteHelper();
            var action = NewAction(Guid.NewGuid().ToString(), 0);
            helper.Insert(action);
            // No state has been stored for a new action, so null is returned.
            Assert.Null(helper.GetStateAccessInfo(action.Id));

            var state = new StateAccessInfo { AttachMenu = "a\nb" };
            state.States["k"] = "v";
            helper.UpdateStateAccessInfo(action.Id, state);
            helper.UpdateCacheToSQLite(action.Id);
            // Reloading the cache makes the read below come from the table.
            helper.RefreshCache();

            var read = helper.GetStateAccessInfo(action.Id);
            Assert.Equal("v", read.States["k"]);
            Assert.Equal("a\nb", read.AttachMenu);
        }

        [Fact]
        public void ActionsOfAnotherUserAreNotListed()
        {
            var helper = new ActionInfoSqliteHelper();
            var process = Guid.NewGuid().ToString();
            helper.Insert(NewAction(process, 0));
            // Rows stored with no user logged in are hidden from a logged-in user but still listed
            // by GetNotLoginActionsByProcessName.
            GlobalVariable.UserName = "alice";
            Assert.Empty(helper.GetActionsByProcessName(process));
            Assert.Single(helper.GetNotLoginActionsByProcessName(process));
        }

        [Fact]
        public void ConfigIsKeptPerUserExceptTheSharedKeys()
        {
            var helper = new ConfigSqliteHelper();
            GlobalVariable.UserName = "alice";
            helper.InsertOrReplace(new Config { Key = ConfigKey.AutoStart.ToString(), Value = "True" });
            // FirstStartTime is one of the keys shared by every user; AutoStart is kept per user.
            helper.InsertOrReplace(new Config { Key = ConfigKey.FirstStartTime.ToString(), Value = "1" });
            Assert.Equal("True", helper.GetConfigByKey(ConfigKey.AutoStart).Value);

            GlobalVariable.UserName = "bob";
            Assert.Null(helper.GetConfigByKey(ConfigKey.AutoStart));
            Assert.Equal("1", helper.GetConfigByKey(ConfigKey.FirstStartTime).Value);

            // A fresh name, so no earlier AutoStart row exists for this user.
            GlobalVariable.UserName = "carol_" + Guid.NewGuid().ToString("N");
            var config = new Config { Key = ConfigKey.AutoStart.ToString(), Value = "True" };
            helper.InsertOrReplace(config);
            config.Value = "False";
            helper.Update(config);
            // Update changes the row InsertOrReplace made rather than adding a second one.
            Assert.Equal("False", Assert.Single(helper.ReadFullTable(), x => x.Key == ConfigKey.AutoStart.ToString()).Value);
        }

        [Fact]
        public void UserNameIsStoredWithoutPrefix()
        {
            var helper = new ConfigSqliteHelper();
            helper.SetUserName("carol");
            Assert.Equal("carol", GlobalVariable.UserName);
            GlobalVariable.UserName = "someone else";
            // GetUserName reads the stored name, not the variable.
            Assert.Equal("carol", helper.GetUserName());
        }

        [Fact]
        public void UsedActionsAreCounted()
        {
            var helper = new UsedActionRecordSqLiteHelper();
            var name = Guid.NewGuid().ToString();
            // A fresh name starts from no records; each call adds one, so two calls give 2.
            helper.AddRecord(name);
            helper.AddRecord(name);
            Assert.Equal(2, helper.GetRecordByActionName(name).Count);
        }

        [Fact]
        public void GlobalStatesArePerUser()
        {
            var helper = new GlobalStateInfoSqliteHelper();
            GlobalVariable.UserName = "alice";
            helper.InsertOrReplace(new GlobalStateInfo { Key = "a_b", Value = "1" });
            Assert.Equal("1", helper.GetGlobalStateByKey("a_b").Value);
            GlobalVariable.UserName = "bob";
            Assert.Null(helper.GetGlobalStateByKey("a_b"));
        }
    }
}
