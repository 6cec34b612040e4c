using System;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Main.ContentPanel.EventArgs;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Common;
using Xunit;

namespace PELDEBEX.Tests
{
    public class ctrlContentPanelTests : PanelTest
    {
        private const string SelectedEntitiesChanged = "Main.BusinessPanel.EventKeys.SelectedEntitiesChanged";

        public ctrlContentPanelTests() : base("Main.ContentPanel.Modules.ctrlContentPanel")
        {
        }

        private static MultiEntityArgs Select(params ItemType[] types)
        {
            var selection = new MultiEntityArgs(new long[] { 101 }, types);
            Raise(SelectedEntitiesChanged, selection);
            return selection;
        }

        private ItemType CurrentPage() =>
            ((CurrentContentArgs) PanelModule.PerformAction("Main.ContentPanel.SupportedKeys.CurrentPage", null, null)).Type;

        [Fact]
        public void PrimarySelectionShowsItsTabsInPanelOrderAndLoadsTheFirst()
        {
            var selection = Select(ItemType.OPPORTUNITY, ItemType.TASK, ItemType.DOCUMENT, ItemType.ENTITY);

            Assert.Equal(new[] { "Summary", "Document", "Task", "Opp" }, TabNames);
            Assert.Equal(ItemType.ENTITY, CurrentPage());
            Assert.Equal("Framework.Entity.EntitySummary.Load", ModuleIn("Summary").LastKey);
            Assert.Same(selection, ModuleIn("Summary").LastArgs);
        }

        [Fact]
        public void SelectionWithoutEntityLoadsItsFirstTab()
        {
            var selection = Select(ItemType.TASK, ItemType.DOCUMENT);

            Assert.Equal(ItemType.DOCUMENT, CurrentPage());
            Assert.Equal("Documents.DocumentDepot.SupportedKeys.Load", ModuleIn("Document").LastKey);
            Assert.Same(selection, ModuleIn("Document").LastArgs);
        }

        [Fact]
        public void SelectionFromANonPrimaryBusinessPanelChangesNothing()
        {
            Raise(SelectedEntitiesChanged, new MultiEntityArgs(new long[] { 1 }, new[] { ItemType.ENTITY }), false);

            Assert.Empty(TabNames);
        }

        [Fact]
        public void PickedTabIsKeptAcrossSelections()
        {
            Select(ItemType.ENTITY, ItemType.TASK);
            Tabs.SelectedTabPage = Page("Task");

            var next = new MultiEntityArgs(new long[] { 7 }, new[] { ItemType.ENTITY, ItemType.LEAD, ItemType.TASK });
            Raise("Main.BusinessPanel.EventKeys.PanelReceiveFocus", next);

            Assert.Equal(new[] { "Summary", "Task", "Sale" }, TabNames);
            Assert.Equal(ItemType.TASK, CurrentPage());
            Assert.Same(next, ModuleIn("Task").LastArgs);
        }

        [Fact]
        public void ShowPageSelectsAShownTabAndIgnoresAHiddenOne()
        {
            var selection = Select(ItemType.ENTITY, ItemType.OPPORTUNITY);

            PanelModule.PerformAction("Main.ContentPanel.SupportedKeys.ShowPage", null, new CurrentContentArgs(ItemType.OPPORTUNITY));
            Assert.Equal(ItemType.OPPORTUNITY, CurrentPage());
            Assert.Equal("Opportunity.ListPanel.SupportedKeys.LoadOpp", ModuleIn("Opp").LastKey);
            Assert.Same(selection, ModuleIn("Opp").LastArgs);

            PanelModule.PerformAction("Main.ContentPanel.SupportedKeys.ShowPage", null, new CurrentContentArgs(ItemType.TASK));
            Assert.Equal(ItemType.OPPORTUNITY, CurrentPage());
        }

        [Fact]
        public void CurrentPageAnswersTheSelectedTabOrNothing()
        {
            Assert.Null(PanelModule.PerformAction("Main.ContentPanel.SupportedKeys.CurrentPage", null, null));

            Select(ItemType.DOCUMENT, ItemType.ENTITY);

            Assert.Equal(ItemType.ENTITY, CurrentPage());
        }

        [Fact]
        public void CreateControlCreatesTheModuleInItsTab()
        {
            Select(ItemType.ENTITY, ItemType.DOCUMENT);
            Assert.Null(ModuleIn("Document"));

            PanelModule.PerformAction("Main.ContentPanel.SupportedKeys.CreateControl", null, new CurrentContentArgs(ItemType.DOCUMENT));

            Assert.Equal("Documents.DocumentDepot.Modules.ctrlDocumentDepot", ModuleIn("Document").ToString());
            Assert.Null(ModuleIn("Document").LastKey);
            Assert.Equal(ItemType.ENTITY, CurrentPage());
        }

        [Fact]
        public void PickingATabLoadsItsModuleWithTheLastSelection()
        {
            var selection = Select(ItemType.ENTITY, ItemType.TASK);

            Tabs.SelectedTabPage = Page("Task");

            Assert.Equal("Task.ListPanel.SupportedKeys.Load", ModuleIn("Task").LastKey);
            Assert.Same(selection, ModuleIn("Task").LastArgs);
        }

        [Fact]
        public void ChangingTheLanguageRetitlesTheTabs()
        {
            Select(ItemType.ENTITY, ItemType.DOCUMENT, ItemType.TASK);
            Assert.Equal("My files", Page("Document").Text);
            try
            {
                LanguageService.ChangeLanguage("de");

                Assert.Equal("Meine Dateien", Page("Document").Text);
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
            AssertLayoutLoadedAndSaved(@"Client\ContentPanel", "Documents.DocumentDepot.Modules.ctrlDocumentDepot", () =>
            {
                Select(ItemType.ENTITY, ItemType.DOCUMENT);
                Tabs.SelectedTabPage = Page("Document");
                return ModuleIn("Document");
            });
        }

        [Fact]
        public void OpportunityLayoutIsSavedWhenThePanelIsDisposed()
        {
            AssertLayoutLoadedAndSaved(@"Client\ContentPanel", "Opportunity.Module.ListPanel", () =>
            {
                Select(ItemType.ENTITY, ItemType.OPPORTUNITY);
                Tabs.SelectedTabPage = Page("Opp");
                return ModuleIn("Opp");
            });
        }

        [Fact]
        public void LicensedTabsStayHidden()
        {
            Select((ItemType[]) Enum.GetValues(typeof(ItemType)));

            Assert.Equal(new[] { "Summary", "Document", "Task", "Opp", "Sale" }, TabNames);
        }
    }
}
