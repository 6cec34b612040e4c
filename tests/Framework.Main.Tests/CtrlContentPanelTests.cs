using System;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Common;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Main.ContentPanel;
using PELDEBEX.Client.Framework.Main.ContentPanel.EventArgs;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.StandInModules;
using PELDEBEX.ServerCluster.Object;
using Xunit;

namespace PELDEBEX.Tests
{
    public class CtrlContentPanelTests : PanelTest
    {
        public CtrlContentPanelTests() : base("Main.ContentPanel.Modules.CtrlContentPanel")
        {
        }

        private static MultiEntityArgs Select(ItemType asked, params ItemType[] types)
        {
            var selection = new MultiEntityArgs(new long[] { 101, 102 }, types, asked);
            Raise(EvtKey.SelectedEntitiesOpened, selection);
            return selection;
        }

        private ItemType CurrentContent() =>
            ((CurrentContentArgs) PanelModule.PerformAction(Base.ActionKey.QueryCurrentContent, null, null)).Type;

        [Fact]
        public void PrimarySelectionShowsItsTabsInPanelOrderAndLoadsTheAskedTab()
        {
            var selection = Select(ItemType.Task, ItemType.Oppo, ItemType.Task, ItemType.Summary);

            Assert.Equal(new[] { "Summary", "Task", "Oppo" }, TabNames);
            Assert.Equal(ItemType.Task, CurrentContent());
            Assert.Equal(Base.ActionKey.LoadEntityList, ModuleIn("Task").LastKey);
            Assert.Same(selection.EntityIds, ((EntityListArgs) ModuleIn("Task").LastArgs).EntityIds);
        }

        [Fact]
        public void SelectionFromANonPrimaryBusinessPanelChangesNothing()
        {
            Raise(EvtKey.SelectedEntitiesOpened, new MultiEntityArgs(new long[] { 1 }, new[] { ItemType.Summary }, ItemType.Unknown), false);

            Assert.Empty(TabNames);
        }

        [Fact]
        public void PickedTabIsKeptAcrossSelectionsAndAnUnchangedListKeepsTheTabs()
        {
            Select(ItemType.Unknown, ItemType.Summary, ItemType.Task);
            Tabs.SelectedTabPage = Page("Task");
            var removed = 0;
            Tabs.ControlRemoved += (s, e) => removed++;

            var same = new MultiEntityArgs(new long[] { 7 }, new[] { ItemType.Task, ItemType.Summary }, ItemType.Unknown);
            Raise(EvtKey.DataChanged, same);

            Assert.Equal(0, removed);
            Assert.Equal(ItemType.Task, CurrentContent());
            Assert.Same(same.EntityIds, ((EntityListArgs) ModuleIn("Task").LastArgs).EntityIds);

            Select(ItemType.Unknown, ItemType.Summary, ItemType.Task, ItemType.Oppo);

            Assert.Equal(new[] { "Summary", "Task", "Oppo" }, TabNames);
            Assert.Equal(ItemType.Task, CurrentContent());
        }

        [Fact]
        public void CurrentContentChangedSelectsAShownTabAndIgnoresAHiddenOne()
        {
            var selection = Select(ItemType.Unknown, ItemType.Summary, ItemType.Oppo);

            PanelModule.PerformAction(Base.ActionKey.CurrentContentChanged, null, new CurrentContentArgs(ItemType.Oppo));
            Assert.Equal(ItemType.Oppo, CurrentContent());
            Assert.Same(selection.EntityIds, ((EntityListArgs) ModuleIn("Oppo").LastArgs).EntityIds);

            PanelModule.PerformAction(Base.ActionKey.CurrentContentChanged, null, new CurrentContentArgs(ItemType.Task));
            Assert.Equal(ItemType.Oppo, CurrentContent());
        }

        [Fact]
        public void QueryCurrentContentAnswersTheSelectedTabOrNothing()
        {
            Assert.Null(PanelModule.PerformAction(Base.ActionKey.QueryCurrentContent, null, null));

            Select(ItemType.Unknown, ItemType.Resource, ItemType.Summary);

            Assert.Equal(ItemType.Summary, CurrentContent());
        }

        [Fact]
        public void NavigateToCreatesTheModuleInItsTab()
        {
            Select(ItemType.Unknown, ItemType.Summary, ItemType.Resource);
            Assert.Null(ModuleIn("Resource"));

            PanelModule.PerformAction(Base.ActionKey.NavigateTo, null, new CurrentContentArgs(ItemType.Resource));

            Assert.Equal(ModuleName.CtrlContentStaff, ModuleIn("Resource").ToString());
            Assert.Null(ModuleIn("Resource").LastKey);
            Assert.Equal(ItemType.Summary, CurrentContent());
        }

        [Fact]
        public void PickingATabLoadsItsModuleAndRaisesSelectedContentChanged()
        {
            var selection = Select(ItemType.Unknown, ItemType.Summary, ItemType.Resource);
            EventArgs raised = null;
            EventModuleHandler handler = (key, sender, e) => raised = e;
            Events.AddSupportedEvent(ModuleInfoCollection.DefaultModule.ToString(), EvtKey.SelectedContentChanged, handler);
            try
            {
                Tabs.SelectedTabPage = Page("Resource");
            }
            finally
            {
                Events.RemoveSupportedEvent(ModuleInfoCollection.DefaultModule.ToString(), EvtKey.SelectedContentChanged, handler);
            }

            Assert.Equal(Base.ActionKey.LoadEntityIdList, ModuleIn("Resource").LastKey);
            Assert.Same(selection, ModuleIn("Resource").LastArgs);
            Assert.Equal(ItemType.Resource, ((ContentTabChangedEventArgs) raised).Type);
        }

        [Fact]
        public void ChangingTheLanguageRetitlesTheTabs()
        {
            Select(ItemType.Unknown, ItemType.Summary, ItemType.Task);
            Assert.Equal("Tasks", Page("Task").Text);
            try
            {
                LanguageService.ChangeLanguage("de");

                Assert.Equal("Übersicht", Page("Summary").Text);
                Assert.Equal("Aufgaben", Page("Task").Tooltip);
            }
            finally
            {
                LanguageService.ChangeLanguage("en");
            }
        }

        [Fact]
        public void ModuleLayoutIsLoadedWhenCreatedAndSavedWhenThePanelIsDisposed()
        {
            AssertLayoutLoadedAndSaved(MyBase.Path, ModuleName.CtrlSummary, () =>
            {
                Select(ItemType.Unknown, ItemType.Summary);
                return ModuleIn("Summary");
            });
        }

        [Fact]
        public void RosterLayoutIsSavedWhenThePanelIsDisposed()
        {
            AssertLayoutLoadedAndSaved(MyBase.Path, ModuleName.ModuleContentRoster, () =>
            {
                PanelModule.PerformAction(Base.ActionKey.NavigateTo, null, new CurrentContentArgs(ItemType.Roster));
                return (ContentModule) ModuleInfoCollection.InstanceOf()[ModuleName.ModuleContentRoster].PrimaryModule;
            });
        }

        [Fact]
        public void LoadingALayoutNeverSavedLeavesTheControlAsItIs()
        {
            var control = new ContentModule();
            var height = control.Controls["m_lblRequest"].Height;

            Layout.InstanceOf().LoadLayout(MyBase.Path, Guid.NewGuid().ToString(), control);

            Assert.Equal(height, control.Controls["m_lblRequest"].Height);
        }

        [Fact]
        public void LicensedTabsStayHidden()
        {
            Select(ItemType.Unknown, (ItemType[]) Enum.GetValues(typeof(ItemType)));

            Assert.Equal(new[] { "Summary", "Resource", "Task", "Oppo" }, TabNames);
        }
    }
}
