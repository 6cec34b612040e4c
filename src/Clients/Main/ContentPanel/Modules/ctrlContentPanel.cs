/*
 * Hosts a tab strip of content modules, one tab per item type, and keeps it in step with the
 * selection in the business panel. When the primary business panel reports changed selected
 * entities or gains focus, the panel rebuilds its tabs for the item types that selection carries.
 * Licensed client features filter some of those tabs, and the previously chosen item type stays
 * selected when it is still present. The stored request is then forwarded to the module on the
 * active tab, and later tab switches forward the same request. Each tab's module is created the
 * first time its tab needs it, gets its saved layout then, and has its layout saved again on
 * dispose. Other modules can select a tab, ask which item type is showing, or force a module's
 * creation through registered actions, and tab captions follow language changes on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Main.ContentPanel.EventArgs;

using PELDEBEX.Library.BaseTabControl;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Client.Main.ContentPanel
{
    /// <summary>
    /// Registers the panel under the module key the framework uses to find it. The panel owns one
    /// tab page per item type and at most one module instance per page.
    /// </summary>
    [ModuleAttribute("Main.ContentPanel.Modules.ctrlContentPanel")]
    public sealed class ctrlContentPanel : BaseUserControl
    {
        #region Variables

        // images
        private ImageList m_ilsMain;

        // module
        IModule m_modEntitySummary;
        /// <summary>
        /// Like the summary field above, each module field stays null until createControl first
        /// builds it for its tab, and the instance is then reused for the life of the panel.
        /// Dispose saves layouts only for the modules that exist.
        /// </summary>
        IModule m_modDepot;
        IModule m_modEmailList;
        IModule m_modFaxList;
        IModule m_modRecordingList;
        IModule m_modPhoneLineList;
        IModule m_modCalendarList;
        IModule m_modNoteList;
        IModule m_modTaskList;
        IModule m_modOppList;
        IModule m_modLeadList;

        // request
        MultiEntityArgs m_request;

        /// <summary>
        /// Set while DisplayEntityTabs removes and re-adds tabs, so the SelectedPageChanged handler
        /// does not load content for the passing selections the rebuild causes. It is cleared in a
        /// finally block.
        /// </summary>
        bool m_ifUpdatingTabPages;

        // controls
        private ctrlBaseTabControl m_tclMain;
        /// <summary>
        /// These page objects are created once in InitControls and then detached and reattached by
        /// DisplayEntityTabs rather than recreated, so a module hosted on a page keeps its place
        /// across selections. The sales page hosts the lead list module.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage m_tpgEntitySummary;
        private DevExpress.XtraTab.XtraTabPage m_tpgEmails;
        private DevExpress.XtraTab.XtraTabPage m_tpgFaxes;
        private DevExpress.XtraTab.XtraTabPage m_tpgRecordings;
        private DevExpress.XtraTab.XtraTabPage m_tpgDepot;
        private DevExpress.XtraTab.XtraTabPage m_tpgPhoneLine;
        private DevExpress.XtraTab.XtraTabPage m_tpgCalendar;
        private DevExpress.XtraTab.XtraTabPage m_tpgNote;
        private DevExpress.XtraTab.XtraTabPage m_tpgTask;
        private DevExpress.XtraTab.XtraTabPage m_tpgOpp;
        private DevExpress.XtraTab.XtraTabPage m_tpgSales;

        /// <summary>
        /// Designer component container; it owns the image list and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Control Construction

        /// <summary>
        /// The order matters. InitializeComponent creates m_tclMain, which InitControls and
        /// InitEvents then use, and RegisterHandlers runs last so incoming actions and events find
        /// the tab pages already built.
        /// </summary>
        public ctrlContentPanel()
        {
            // A support function for VS designer
            InitializeComponent();

            // Initializing the UI controls
            InitControls();

            // Attaching the event handler to the UI controls
            InitEvents();

            // Register the handlers for actions to be performed
            RegisterHandlers();
        }

        /// <summary>
        /// Cleans up before the control goes away: it detaches from the business panel events,
        /// persists the layout of every module that was created, and unsubscribes from language
        /// changes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose, not when called with false.
            if (disposing)
            {
                // Passes a new delegate over the same target and method; it compares equal to the
                // one given in RegisterHandlers, which is what lets it identify that subscription.
                PELDEBEX.Client.Framework.Events.RemoveSupportedEvent("Main.BusinessPanel.Modules.ctrlBusinessPanel", "Main.BusinessPanel.EventKeys.SelectedEntitiesChanged",
                    new EventModuleHandler(OnLoadFromBusinessPanel));

                PELDEBEX.Client.Framework.Events.RemoveSupportedEvent("Main.BusinessPanel.Modules.ctrlBusinessPanel", "Main.BusinessPanel.EventKeys.PanelReceiveFocus",
                    new EventModuleHandler(OnLoadFromBusinessPanel));

                // Saves under the same section and key (the module's ToString()) that
                // createControl loads from, so the next panel instance restores this layout. A
                // module whose tab was never opened is still null and is skipped.
                if (m_modEntitySummary != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modEntitySummary.ToString(), (Control)m_modEntitySummary);

                if (m_modEmailList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modEmailList.ToString(), (Control)m_modEmailList);
                                
                if (m_modRecordingList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modRecordingList.ToString(), (Control)m_modRecordingList);
                
                if (m_modDepot != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modDepot.ToString(), (Control)m_modDepot);
                
                if (m_modFaxList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modFaxList.ToString(), (Control)m_modFaxList);                
                
                if (m_modPhoneLineList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modPhoneLineList.ToString(), (Control)m_modPhoneLineList);

                if (m_modCalendarList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modCalendarList.ToString(), (Control)m_modCalendarList);

                if (m_modNoteList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modNoteList.ToString(), (Control)m_modNoteList);

                if (m_modTaskList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modTaskList.ToString(), (Control)m_modTaskList);

                if (m_modOppList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modOppList.ToString(), (Control)m_modOppList);

                if (m_modLeadList != null)
                    PELDEBEX.Client.Config.Layout.InstanceOf().SaveLayout(@"Client\ContentPanel", m_modLeadList.ToString(), (Control)m_modLeadList);


                // The language service event is static, so without this removal it would keep a
                // reference to this panel and keep calling into it after disposal.
                PELDEBEX.Client.Language.LanguageService.OnLanguageChanged -= new LanguageChangedDlg(LanguageService_OnLanguageChanged);


                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Base disposal runs after the panel's own cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every tab page with its identifier, caption and icon, but attaches none of them;
        /// AttachTabPage adds them to the tab control when a selection calls for them.
        /// </summary>
        private void InitControls()
        {
            // Tab icons come from the shared control icon list, and each page's ImageIndex below
            // indexes into it.
            m_tclMain.Images = Icon.ControlIconList.ImageList;

            // Name is a fixed identifier and Text is the visible caption. ChangeUILanguage at the
            // end of this method rewrites the captions.
            m_tpgEntitySummary = new DevExpress.XtraTab.XtraTabPage();
            m_tpgEntitySummary.Name = "Summary";
            m_tpgEntitySummary.Text = "Summary";
            m_tpgEntitySummary.ImageIndex = Icon.ControlIconList.Summary;

            m_tpgEmails = new DevExpress.XtraTab.XtraTabPage();
            m_tpgEmails.Name = "Email";
            m_tpgEmails.Text = Language.LanguageService.GetString("Common.Entity.EmailPlural");
            m_tpgEmails.ImageIndex = Icon.ControlIconList.Email;

            m_tpgCalendar = new DevExpress.XtraTab.XtraTabPage();
            m_tpgCalendar.Name = "Calendar";
            m_tpgCalendar.Text = Language.LanguageService.GetString("Common.Entity.Calendar");
            m_tpgCalendar.ImageIndex = Icon.ControlIconList.Calendar;

            m_tpgDepot = new DevExpress.XtraTab.XtraTabPage();
            m_tpgDepot.Name = "Document";
            m_tpgDepot.Text = Language.LanguageService.GetString("Common.Entity.MyFiles");
            m_tpgDepot.ImageIndex = Icon.ControlIconList.MyFiles;

            m_tpgNote = new DevExpress.XtraTab.XtraTabPage();
            m_tpgNote.Name = "Note";
            m_tpgNote.Text = Language.LanguageService.GetString("Common.Entity.NotePlural");
            m_tpgNote.ImageIndex = Icon.ControlIconList.Note;

            m_tpgTask = new DevExpress.XtraTab.XtraTabPage();
            m_tpgTask.Name = "Task";
            m_tpgTask.Text = Language.LanguageService.GetString("Common.Entity.TaskPlural");
            m_tpgTask.ImageIndex = Icon.ControlIconList.Task;

            m_tpgPhoneLine = new DevExpress.XtraTab.XtraTabPage();
            m_tpgPhoneLine.Name = "Telephone";
            m_tpgPhoneLine.Text = Language.LanguageService.GetString("Common.Entity.PhoneCallPlural");
            m_tpgPhoneLine.ImageIndex = Icon.ControlIconList.PhoneCall;

            m_tpgRecordings = new DevExpress.XtraTab.XtraTabPage();
            m_tpgRecordings.Name = "Recording";
            m_tpgRecordings.Text = Language.LanguageService.GetString("Common.Entity.RecordingPlural");
            m_tpgRecordings.ImageIndex = Icon.ControlIconList.Recording;

            m_tpgFaxes = new DevExpress.XtraTab.XtraTabPage();
            m_tpgFaxes.Name = "Fax";
            m_tpgFaxes.Text = Language.LanguageService.GetString("Common.Entity.FaxPlural");
            m_tpgFaxes.ImageIndex = Icon.ControlIconList.Fax;

            m_tpgOpp = new DevExpress.XtraTab.XtraTabPage();
            m_tpgOpp.Name = "Opp";
            m_tpgOpp.Text = Language.LanguageService.GetString("Common.Entity.OpportunityPlural");
            m_tpgOpp.ImageIndex = Icon.ControlIconList.Opportunity;

            m_tpgSales = new DevExpress.XtraTab.XtraTabPage();
            m_tpgSales.Name = "Sale";
            m_tpgSales.Text = Language.LanguageService.GetString("Common.Entity.SalePlural");
            m_tpgSales.ImageIndex = Icon.ControlIconList.Sales;

			// Selects the first page only when the tab control already holds pages; the pages
			// built above are not among them yet.
			if (m_tclMain.TabPages.Count != 0)
				this.m_tclMain.SelectedTabPageIndex = 0;

            // Overwrites the captions assigned above and adds tooltips. For the phone and calendar
            // pages it uses different string keys from the ones used here, so its values are the
            // ones that show.
            ChangeUILanguage();
        }

        /// <summary>
        /// Hooks the tab switch and language events; both are unhooked or ignored later as
        /// described in Dispose and the handlers.
        /// </summary>
        private void InitEvents()
        {
            // A tab switch by the user loads the newly selected tab's content, unless a tab
            // rebuild is in progress.
            this.m_tclMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(m_tclMain_SelectedPageChanged);

            // add OnLanguageChanged event handler
            PELDEBEX.Client.Language.LanguageService.OnLanguageChanged += new LanguageChangedDlg(LanguageService_OnLanguageChanged);
        }

        #region Action

        /// <summary>
        /// Exposes three actions to other modules and subscribes to two business panel events. Both
        /// events go to the same handler, because either one means the content must follow the
        /// current selection.
        /// </summary>
        public override void RegisterHandlers()
        {
            // The base registrations run first, and this class adds its own on top.
            base.RegisterHandlers();

            // The ShowPage, CurrentPage and CreateControl actions all exchange a
            // CurrentContentArgs carrying one item type.
            AddSupportedAction("Main.ContentPanel.SupportedKeys.ShowPage", new ActionModuleHandler(OnShowPage));

            AddSupportedAction("Main.ContentPanel.SupportedKeys.CurrentPage", new ActionModuleHandler(OnCurrentPage));

            AddSupportedAction("Main.ContentPanel.SupportedKeys.CreateControl", new ActionModuleHandler(onCreateControl));

            // The subscription is keyed by the business panel module name and event key. The
            // sender is checked for IsPrimary in the handler rather than here.
            PELDEBEX.Client.Framework.Events.AddSupportedEvent("Main.BusinessPanel.Modules.ctrlBusinessPanel", "Main.BusinessPanel.EventKeys.SelectedEntitiesChanged",
                new EventModuleHandler(OnLoadFromBusinessPanel));

            PELDEBEX.Client.Framework.Events.AddSupportedEvent("Main.BusinessPanel.Modules.ctrlBusinessPanel", "Main.BusinessPanel.EventKeys.PanelReceiveFocus",
                new EventModuleHandler(OnLoadFromBusinessPanel));
        }

        // show the specified page
        EventArgs OnShowPage(string key, Object sender, EventArgs e)
        {
            // e must be a CurrentContentArgs, or the cast throws. The tab for args.Type is
            // selected only if it is currently attached. A real change of selection raises
            // SelectedPageChanged, which loads that tab's content, and item types with no case are
            // ignored.
            CurrentContentArgs args = (CurrentContentArgs)e;

            switch (args.Type)
            {
                case global::PELDEBEX.ServerCluster.Common.ItemType.ENTITY:
                    if (m_tclMain.TabPages.Contains(m_tpgEntitySummary))
                        m_tclMain.SelectedTabPage = m_tpgEntitySummary;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.DOCUMENT:
                    if (m_tclMain.TabPages.Contains(m_tpgDepot))
                        m_tclMain.SelectedTabPage = m_tpgDepot;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.EMAIL:
                    if (m_tclMain.TabPages.Contains(m_tpgEmails))
                        m_tclMain.SelectedTabPage = m_tpgEmails;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.FAX:
                    if (m_tclMain.TabPages.Contains(m_tpgFaxes))
                        m_tclMain.SelectedTabPage = m_tpgFaxes;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.RECORDING:
                    if (m_tclMain.TabPages.Contains(m_tpgRecordings))
                        m_tclMain.SelectedTabPage = m_tpgRecordings;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.PHONE:
                    if (m_tclMain.TabPages.Contains(m_tpgPhoneLine))
                        m_tclMain.SelectedTabPage = m_tpgPhoneLine;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.CALENDAR:
                    if (m_tclMain.TabPages.Contains(m_tpgCalendar))
                        m_tclMain.SelectedTabPage = m_tpgCalendar;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.NOTE:
                    if (m_tclMain.TabPages.Contains(m_tpgNote))
                        m_tclMain.SelectedTabPage = m_tpgNote;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.TASK:
                    if (m_tclMain.TabPages.Contains(m_tpgTask))
                        m_tclMain.SelectedTabPage = m_tpgTask;
                    break;
                case global::PELDEBEX.ServerCluster.Common.ItemType.OPPORTUNITY:
                    if (m_tclMain.TabPages.Contains(m_tpgOpp))
                        m_tclMain.SelectedTabPage = m_tpgOpp;
                    break;
                // LEAD items are shown on the sales page.
                case global::PELDEBEX.ServerCluster.Common.ItemType.LEAD:
                    if (m_tclMain.TabPages.Contains(m_tpgSales))
                        m_tclMain.SelectedTabPage = m_tpgSales;
                    break;
            }

            // The action yields no result value.
            return null;
        }

        /// <summary>
        /// Reverse of OnShowPage: maps the selected page back to its item type, so the sales page
        /// reports LEAD.
        /// </summary>
        EventArgs OnCurrentPage(string key, Object sender, EventArgs e)
        {
            if (m_tclMain.SelectedTabPage == m_tpgEntitySummary)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.ENTITY);

            if (m_tclMain.SelectedTabPage == m_tpgDepot)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.DOCUMENT);

            if (m_tclMain.SelectedTabPage == m_tpgEmails)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.EMAIL);

            if (m_tclMain.SelectedTabPage == m_tpgFaxes)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.FAX);

            if (m_tclMain.SelectedTabPage == m_tpgRecordings)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.RECORDING);

            if (m_tclMain.SelectedTabPage == m_tpgPhoneLine)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.PHONE);

            if (m_tclMain.SelectedTabPage == m_tpgCalendar)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.CALENDAR);

            if (m_tclMain.SelectedTabPage == m_tpgNote)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.NOTE);

            if (m_tclMain.SelectedTabPage == m_tpgTask)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.TASK);

            if (m_tclMain.SelectedTabPage == m_tpgOpp)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.OPPORTUNITY);

            if (m_tclMain.SelectedTabPage == m_tpgSales)
                return new CurrentContentArgs(PELDEBEX.ServerCluster.Common.ItemType.LEAD);

            // Reached when no page is selected, for example when the last rebuild attached no
            // tabs.
            return null;
        }

        /// <summary>
        /// Builds the module for the requested type without loading any content into it. A second
        /// call for the same type does nothing because the module field is already set.
        /// </summary>
        EventArgs onCreateControl(string key, Object sender, EventArgs e)
        {
            CurrentContentArgs args = (CurrentContentArgs)e;

            createControl(args.Type);

            return null;
        }

        EventArgs OnLoadFromBusinessPanel(string key, Object sender, EventArgs e)
        {
            // The sender must be an IModule. Only the primary business panel drives this panel;
            // events from other instances are ignored and return null.
            IModule mod = (IModule)sender;

            if (mod.IsPrimary == false) return null;

            // e must be a MultiEntityArgs; its ContentItems decide which tabs appear.
            MultiEntityArgs args = (MultiEntityArgs)e;

            // Rebuilds the tabs before the request is stored. While the rebuild runs, selection
            // changes are suppressed, so nothing loads yet.
            DisplayEntityTabs(args.ContentItems);

            // With no page selected there is nothing to load; the request is still kept as the
            // current one.
            if (m_tclMain.SelectedTabPage == null)
            {
                m_request = args;
                
                return null;
            }
            
            // Stored before LoadContent because LoadContent, and every later tab switch, passes
            // m_request to the active module.
            m_request = args;

            // load the selected entity
            LoadContent();

            // Reapplies the localized captions after the tabs have been rebuilt and loaded.
            ChangeUILanguage();

            return null;
        }

        #endregion

        // attach the specified entity type to the tab control
        private DevExpress.XtraTab.XtraTabPage AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType type)
        {
            // Maps the item type to its fixed page. Types without a case leave tab null, so
            // nothing is attached and null is returned.
            DevExpress.XtraTab.XtraTabPage tab = null;

            switch (type)
            {
                case global::PELDEBEX.ServerCluster.Common.ItemType.ENTITY:
                    tab = m_tpgEntitySummary;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.EMAIL:
                    tab = m_tpgEmails;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.FAX:
                    tab = m_tpgFaxes;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.DOCUMENT:
                    tab = m_tpgDepot;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.RECORDING:
                    tab = m_tpgRecordings;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.PHONE:
                    tab = m_tpgPhoneLine;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.CALENDAR:
                    tab = m_tpgCalendar;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.NOTE:
                    tab = m_tpgNote;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.TASK:
                    tab = m_tpgTask;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.OPPORTUNITY:
                    tab = m_tpgOpp;
                    break;

                case global::PELDEBEX.ServerCluster.Common.ItemType.LEAD:
                    tab = m_tpgSales;
                    break;
            }

            // The Tag written here is how createControl() and DisplayEntityTabs later read back
            // which item type a page shows.
            if (tab != null && m_tclMain.TabPages.Contains(tab) == false)
            {
                // use the TabPage.Tag to store the type of the content
                tab.Tag = type;

                // add the tab
                m_tclMain.TabPages.Add(tab);
            }
            else if (tab != null && m_tclMain.TabPages.Contains(tab))
            {
                // A page that is already attached is only made visible again.
                tab.PageVisible = true;
            }

            return tab;
        }

        /// <summary>
        /// Replaces the attached tabs with those for contentItems and tries to keep the same item
        /// type selected.
        /// </summary>
        private void DisplayEntityTabs(IList<PELDEBEX.ServerCluster.Common.ItemType> contentItems)
        {
            // The flag and SuspendLayout cover the whole rebuild, so intermediate selections
            // neither load content nor relayout the control.
            m_ifUpdatingTabPages = true;
            SuspendLayout();

            try
            {

                // get the selected tab page
                DevExpress.XtraTab.XtraTabPage page = m_tclMain.SelectedTabPage;

                // Remembers the item type of the selected page before the pages are detached,
                // since SelectedTabPage changes as pages are removed.
                object tag = null;

                if (page != null)
                    tag = page.Tag;

                // Pages are copied to a list first because removing from the collection while
                // enumerating it would break the foreach.
                List<DevExpress.XtraTab.XtraTabPage> removeList = new List<DevExpress.XtraTab.XtraTabPage>();

                foreach (DevExpress.XtraTab.XtraTabPage tabPage in m_tclMain.TabPages)
                {
                    removeList.Add(tabPage);
                }

                foreach (DevExpress.XtraTab.XtraTabPage tabPage in removeList)
                {
                    m_tclMain.TabPages.Remove(tabPage);
                }

                List<DevExpress.XtraTab.XtraTabPage> attachList = new List<DevExpress.XtraTab.XtraTabPage>();

                DevExpress.XtraTab.XtraTabPage xtpAttach;

                // The order of these checks fixes the tab order: entity, email, calendar,
                // document, note, task, recording, fax, phone, opportunity, lead. Entity,
                // document, task, opportunity and lead need only appear in contentItems.
                if (contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.ENTITY))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.ENTITY);

                    attachList.Add(xtpAttach);
                }

                // Email, calendar and note tabs also need their client feature to be enabled.
                if ((contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.EMAIL) && PELDEBEX.Client.Global.Global.IsEnabled(PELDEBEX.ServerCluster.License.ClientFeatureType.Email)))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.EMAIL);

                    attachList.Add(xtpAttach);
                }

                if ((contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.CALENDAR) && PELDEBEX.Client.Global.Global.IsEnabled(PELDEBEX.ServerCluster.License.ClientFeatureType.Calendar)))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.CALENDAR);

                    attachList.Add(xtpAttach);
                }

                if (contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.DOCUMENT))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.DOCUMENT);

                    attachList.Add(xtpAttach);
                }

                if ((contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.NOTE) && PELDEBEX.Client.Global.Global.IsEnabled(PELDEBEX.ServerCluster.License.ClientFeatureType.Note)))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.NOTE);

                    attachList.Add(xtpAttach);
                }

                if (contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.TASK))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.TASK);

                    attachList.Add(xtpAttach);
                }
                
                // The recording tab appears when RECORDING is requested and either the Recordings
                // or the Voicemail feature is enabled.
                if (
                    ( contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.RECORDING) && PELDEBEX.Client.Global.Global.IsEnabled(PELDEBEX.ServerCluster.License.ClientFeatureType.Recordings) )
                    ||
                    ( contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.RECORDING) && PELDEBEX.Client.Global.Global.IsEnabled(PELDEBEX.ServerCluster.License.ClientFeatureType.Voicemail) )
                   )
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.RECORDING);

                    attachList.Add(xtpAttach);
                }

                if (contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.FAX) && PELDEBEX.Client.Global.Global.IsEnabled(PELDEBEX.ServerCluster.License.ClientFeatureType.Fax))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.FAX);

                    attachList.Add(xtpAttach);
                }

                // The phone tab depends on the Voicemail feature.
                if (contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.PHONE) && PELDEBEX.Client.Global.Global.IsEnabled(PELDEBEX.ServerCluster.License.ClientFeatureType.Voicemail))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.PHONE);

                    attachList.Add(xtpAttach);
                }

                if (contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.OPPORTUNITY))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.OPPORTUNITY);

                    attachList.Add(xtpAttach);
                }

                if (contentItems.Contains(global::PELDEBEX.ServerCluster.Common.ItemType.LEAD))
                {
                    xtpAttach = AttachTabPage(global::PELDEBEX.ServerCluster.Common.ItemType.LEAD);

                    attachList.Add(xtpAttach);
                }

                // Selects the first tab, then switches to the page whose Tag matches the
                // remembered type. For example, if the fax tab was showing and the new items are
                // entity, email and fax, the fax tab is selected again; without fax, the entity
                // tab stays selected.
                if (m_tclMain.TabPages.Count != 0)
                {
                    m_tclMain.SelectedTabPage = m_tclMain.TabPages[0];

                    if (tag != null)
                    {
                        foreach (DevExpress.XtraTab.XtraTabPage xtp in m_tclMain.TabPages)
                        {
                            // Each page attached in this method got its Tag from AttachTabPage, so
                            // both casts see an item type.
                            if (
                                (global::PELDEBEX.ServerCluster.Common.ItemType)xtp.Tag ==
                                (global::PELDEBEX.ServerCluster.Common.ItemType)tag
                                )
                            {
                                m_tclMain.SelectedTabPage = xtp;
                            }
                        }
                    }
                }
            
            }
            finally
            {
                // Runs even if the rebuild throws, so layout resumes and later tab switches load
                // content again.
                ResumeLayout();
                m_ifUpdatingTabPages = false;
            }
        }

        /// <summary>
        /// Uses the selected page's Tag to pick the module; does nothing when no page is selected.
        /// </summary>
        private void createControl()
        {
            if (m_tclMain.SelectedTabPage != null)
            {
                createControl((global::PELDEBEX.ServerCluster.Common.ItemType)m_tclMain.SelectedTabPage.Tag);
            }
        }

        // create the user control of the specified type
        private void createControl(global::PELDEBEX.ServerCluster.Common.ItemType type)
        {
            // Each branch builds its module at most once. It looks up the module info by key,
            // creates the module with this panel as owner, shows it inside its tab page, and
            // applies the layout that Dispose saved under the same key.
            ModuleInfo info;
            
            if (type == global::PELDEBEX.ServerCluster.Common.ItemType.ENTITY)
            {
                if (m_modEntitySummary == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Entity.EntitySummary.Modules.ctrlEntitySummary"];
                    // ShowUI must run before LoadLayout so the layout is applied to a module that
                    // is already placed in its page.
                    m_modEntitySummary = info.CreateModule(this, true);
                    m_modEntitySummary.ShowUI(false, m_tpgEntitySummary);

                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modEntitySummary.ToString(), (Control)m_modEntitySummary);
                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.EMAIL)
            {
                if (m_modEmailList == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Email.ListPanel.Modules.ctrlEmailList"];
                    m_modEmailList = info.CreateModule(this, true);
                    m_modEmailList.ShowUI(false, m_tpgEmails);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modEmailList.ToString(), (Control)m_modEmailList);

                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.RECORDING)
            {
                if (m_modRecordingList == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Recording.ListPanel.Modules.ctrlRecordingList"];
                    m_modRecordingList = info.CreateModule(this, true);
                    m_modRecordingList.ShowUI(false, m_tpgRecordings);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modRecordingList.ToString(), (Control)m_modRecordingList);
                    
                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.DOCUMENT)
            {
                if (m_modDepot == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Documents.DocumentDepot.Modules.ctrlDocumentDepot"];
                    m_modDepot = info.CreateModule(this, true);
                    m_modDepot.ShowUI(false, m_tpgDepot);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modDepot.ToString(), (Control)m_modDepot);

                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.FAX)
            {
                if (m_modFaxList == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Fax.ListPanel.Modules.ctrlFaxList"];
                    m_modFaxList = info.CreateModule(this, true);
                    m_modFaxList.ShowUI(false, m_tpgFaxes);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modFaxList.ToString(), (Control)m_modFaxList);

                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.PHONE)
            {
                if (m_modPhoneLineList == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Phone.ListPanel.Modules.ctrlPhoneLineList"];
                    m_modPhoneLineList = info.CreateModule(this, true);
                    m_modPhoneLineList.ShowUI(false, m_tpgPhoneLine);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modPhoneLineList.ToString(), (Control)m_modPhoneLineList);
                    
                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.CALENDAR)
            {
                if (m_modCalendarList == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Calendar.ListPanel.Modules.ctrlCalendarList"];
                    m_modCalendarList = info.CreateModule(this, true);
                    m_modCalendarList.ShowUI(false, m_tpgCalendar);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modCalendarList.ToString(), (Control)m_modCalendarList);
                    
                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.NOTE)
            {
                if (m_modNoteList == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Note.ListPanel.Modules.ctrlNoteList"];
                    m_modNoteList = info.CreateModule(this, true);
                    m_modNoteList.ShowUI(false, m_tpgNote);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modNoteList.ToString(), (Control)m_modNoteList);
                    
                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.TASK)
            {
                if (m_modTaskList == null)
                {
                    // The task, opportunity and lead modules are looked up under keys shaped
                    // differently from the other list modules.
                    info = ModuleInfoCollection.InstanceOf()["Task.Module.ListPanel"];
                    m_modTaskList = info.CreateModule(this, true);
                    m_modTaskList.ShowUI(false, m_tpgTask);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modTaskList.ToString(), (Control)m_modTaskList);
                    
                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.OPPORTUNITY)
            {
                if (m_modOppList == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Opportunity.Module.ListPanel"];
                    m_modOppList = info.CreateModule(this, true);
                    m_modOppList.ShowUI(false, m_tpgOpp);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modOppList.ToString(), (Control)m_modOppList);

                }
            }
            else if (type == global::PELDEBEX.ServerCluster.Common.ItemType.LEAD)
            {
                if (m_modLeadList == null)
                {
                    info = ModuleInfoCollection.InstanceOf()["Lead.Module.ListPanel"];
                    m_modLeadList = info.CreateModule(this, true);
                    m_modLeadList.ShowUI(false, m_tpgSales);
                    PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modLeadList.ToString(), (Control)m_modLeadList);

                }
            }
        }

        #endregion

        #region Content Loading

        /// <summary>
        /// Ensures the selected tab's module exists, then sends it a load action carrying the
        /// current request. When no page is selected, only the summary module is hidden.
        /// </summary>
        private void LoadContent()
        {
            // Must come first, so the branch below calls a module that is already built for the
            // selected page.
            createControl();

            // hide the control furthest to top left so that the layout is saved correctly.
            if (m_modEntitySummary != null)
                m_modEntitySummary.HideUI();

            // The summary module is shown again and its layout reapplied only when its own page is
            // selected.
            if (m_tclMain.SelectedTabPage == m_tpgEntitySummary)
            {
                m_modEntitySummary.ShowUI(false, m_tpgEntitySummary);
                PELDEBEX.Client.Config.Layout.InstanceOf().LoadLayout(@"Client\ContentPanel", m_modEntitySummary.ToString(), (Control)m_modEntitySummary);
                
                // Each module receives the same m_request under its own action key.
                m_modEntitySummary.PerformAction("Framework.Entity.EntitySummary.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgDepot)
            {
                m_modDepot.PerformAction("Documents.DocumentDepot.SupportedKeys.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgEmails)
            {
                m_modEmailList.PerformAction("Email.ListPanel.SupportedKeys.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgRecordings)
            {
                m_modRecordingList.PerformAction("Recording.ListPanel.SupportedKeys.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgFaxes)
            {
                m_modFaxList.PerformAction("Fax.ListPanel.SupportedKeys.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgPhoneLine)
            {
                m_modPhoneLineList.PerformAction("Phone.ListPanel.SupportedKeys.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgCalendar)
            {
                m_modCalendarList.PerformAction("Calendar.ListPanel.SupportedKeys.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgNote)
            {
                m_modNoteList.PerformAction("Note.ListPanel.SupportedKeys.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgTask)
            {
                m_modTaskList.PerformAction("Task.ListPanel.SupportedKeys.Load", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgOpp)
            {
                // The opportunity and lead lists are both addressed through Opportunity.ListPanel
                // keys, differing only in the action name.
                m_modOppList.PerformAction("Opportunity.ListPanel.SupportedKeys.LoadOpp", this, m_request);
            }
            else if (m_tclMain.SelectedTabPage == m_tpgSales)
            {
                m_modLeadList.PerformAction("Opportunity.ListPanel.SupportedKeys.LoadLead", this, m_request);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-generated setup: the tab control fills the panel, with multi-line headers
        /// placed at the bottom and no borders.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlContentPanel));
            this.m_ilsMain = new System.Windows.Forms.ImageList(this.components);
            this.m_tclMain = new ctrlBaseTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_tclMain)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ilsMain
            // 
            this.m_ilsMain.ImageSize = new System.Drawing.Size(16, 16);
            this.m_ilsMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilsMain.ImageStream")));
            this.m_ilsMain.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_tclMain
            // 
            this.m_tclMain.AllowDrop = true;
            this.m_tclMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_tclMain.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_tclMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tclMain.Font = new System.Drawing.Font("Tahoma", 8F);
            this.m_tclMain.HeaderAutoFill = DevExpress.Utils.DefaultBoolean.False;
            this.m_tclMain.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.m_tclMain.Location = new System.Drawing.Point(0, 0);
            this.m_tclMain.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            this.m_tclMain.Name = "m_tclMain";
            this.m_tclMain.Size = new System.Drawing.Size(534, 312);
            this.m_tclMain.TabIndex = 2;
            // 
            // ctrlContentPanel
            // 
            this.Controls.Add(this.m_tclMain);
            this.Name = "ctrlContentPanel";
            this.Size = new System.Drawing.Size(534, 312);
            ((System.ComponentModel.ISupportInitialize)(this.m_tclMain)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Turns a tab switch into a content load for the newly selected tab.
        /// </summary>
        void m_tclMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Skipped during DisplayEntityTabs; its caller, OnLoadFromBusinessPanel, loads the
            // content once the rebuild ends.
            if (m_ifUpdatingTabPages)
                return;

            // A user switch reuses the last request, so the new tab shows the same selection as
            // the previous one.
            LoadContent();
        }

        /// <summary>
        /// The language event may be raised off the UI thread. BeginInvoke queues the caption
        /// update on the control's thread without waiting for it.
        /// </summary>
        void LanguageService_OnLanguageChanged(object sender, string newLanguage)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new MethodInvoker(ChangeUILanguage));
            else
                ChangeUILanguage();
        }

        #endregion

        #region Change UI Language

        /// <summary>
        /// Single entry point for localizing the panel; it currently sets only the tab captions and
        /// tooltips.
        /// </summary>
        private void ChangeUILanguage()
        {            
            SetControlText();
        }

        /// <summary>
        /// The null checks matter only if this runs before InitControls has built the pages.
        /// </summary>
        void SetControlText()
        {
            if (m_tpgEntitySummary != null)
            {
                // The summary caption and tooltip are fixed English strings, not looked up through
                // the language service.
                m_tpgEntitySummary.Text = "Summary";
                m_tpgEntitySummary.Tooltip = "Entity summary";
            }

            if (m_tpgEmails != null)
            {
                m_tpgEmails.Text = Language.LanguageService.GetString("Common.Entity.EmailPlural");
                m_tpgEmails.Tooltip = Language.LanguageService.GetString("Common.Entity.EmailPlural");
            }

            if (m_tpgFaxes != null)
            {
                m_tpgFaxes.Text = Language.LanguageService.GetString("Common.Entity.FaxPlural");
                m_tpgFaxes.Tooltip = Language.LanguageService.GetString("Common.Entity.FaxPlural");
            }

            if (m_tpgDepot != null)
            {
                m_tpgDepot.Text = Language.LanguageService.GetString("Common.Entity.MyFiles");
                m_tpgDepot.Tooltip = Language.LanguageService.GetString("Common.Entity.MyFiles");
            }

            if (m_tpgRecordings != null)
            {
                m_tpgRecordings.Text = Language.LanguageService.GetString("Common.Entity.RecordingPlural");
                m_tpgRecordings.Tooltip = Language.LanguageService.GetString("Common.Entity.RecordingPlural");
            }

            if (m_tpgPhoneLine != null)
            {
                // Uses the CallPlural key, replacing the PhoneCallPlural caption set in
                // InitControls.
                m_tpgPhoneLine.Text = Language.LanguageService.GetString("Common.Entity.CallPlural");
                m_tpgPhoneLine.Tooltip = Language.LanguageService.GetString("Common.Entity.CallPlural");
            }

            if (m_tpgCalendar != null)
            {
                m_tpgCalendar.Text = Language.LanguageService.GetString("Common.Entity.CalendarPlural");
                m_tpgCalendar.Tooltip = Language.LanguageService.GetString("Common.Entity.CalendarPlural");
            }

            if (m_tpgNote != null)
            {
                m_tpgNote.Text = Language.LanguageService.GetString("Common.Entity.NotePlural");
                m_tpgNote.Tooltip = Language.LanguageService.GetString("Common.Entity.NotePlural");
            }

            if (m_tpgTask != null)
            {
                m_tpgTask.Text = Language.LanguageService.GetString("Common.Entity.TaskPlural");
                m_tpgTask.Tooltip = Language.LanguageService.GetString("Common.Entity.TaskPlural");
            }

            if (m_tpgOpp != null)
            {
                m_tpgOpp.Text = Language.LanguageService.GetString("Common.Entity.OpportunityPlural");
                m_tpgOpp.Tooltip = Language.LanguageService.GetString("Common.Entity.OpportunityPlural");
            }

            if (m_tpgSales != null)
            {
                m_tpgSales.Text = Language.LanguageService.GetString("Common.Entity.SalePlural");
                m_tpgSales.Tooltip = Language.LanguageService.GetString("Common.Entity.SalePlural");
            }
        }  // SetControlText()

        #endregion      
    }
}
