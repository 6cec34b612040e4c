using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.StandInModules;
using PELDEBEX.Library.BaseTabControl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDEBEX.Tests
{
    /// <summary>A content panel as the registry creates it, fed by the business panel, as the host joins them.</summary>
    public abstract class PanelTest : IDisposable
    {
        protected const string BusinessPanelName = "Main.BusinessPanel.Modules.ctrlBusinessPanel";

        protected PanelTest(string panelName)
        {
            Panel = (Control) ModuleInfoCollection.InstanceOf()[panelName].PrimaryModule;
            Tabs = Panel.Controls.OfType<ctrlBaseTabControl>().Single();
        }

        protected Control Panel { get; }

        protected IModule PanelModule => (IModule) Panel;

        protected ctrlBaseTabControl Tabs { get; }

        protected string[] TabNames => Tabs.TabPages.Select(p => p.Name).ToArray();

        protected XtraTabPage Page(string name) => Tabs.TabPages.Single(p => p.Name == name);

        protected ContentModule ModuleIn(string tabName) => Page(tabName).Controls.OfType<ContentModule>().SingleOrDefault();

        /// <summary>Raises the selection from the primary business panel, or from another one.</summary>
        protected static void Raise(string eventKey, EventArgs selection, bool primary = true)
        {
            var info = ModuleInfoCollection.InstanceOf()[BusinessPanelName];
            var businessPanel = primary ? info.PrimaryModule : info.CreateModule(null, false);
            businessPanel.RaiseSupportedEvent(eventKey, businessPanel, selection);
        }

        /// <summary>The module's saved layout is loaded when the panel creates it, and saved again when the panel is disposed.</summary>
        protected void AssertLayoutLoadedAndSaved(string path, string moduleName, Func<ContentModule> createdByPanel)
        {
            var saved = new ContentModule();
            saved.Controls["m_lblRequest"].Height = 33;
            Layout.InstanceOf().SaveLayout(path, moduleName, saved);

            var module = createdByPanel();
            Assert.Equal(33, module.Controls["m_lblRequest"].Height);

            module.Controls["m_lblRequest"].Height = 44;
            Panel.Dispose();
            var loaded = new ContentModule();
            Layout.InstanceOf().LoadLayout(path, moduleName, loaded);
            Assert.Equal(44, loaded.Controls["m_lblRequest"].Height);
        }

        public void Dispose() => Panel.Dispose();
    }
}
