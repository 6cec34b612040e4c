using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraTab;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using System.Collections.Generic;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.Framework.Main.ContentPanel;
using PELDEBEX.Client.Framework.Main.ContentPanel.EventArgs;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.Library.BaseTabControl;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Common;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Global;
using PELDEBEX.Client.Icon;
using PELDEBEX.Utils.Common;
using ConfigLayout = PELDEBEX.Client.Config.Layout;
using FrameworkEvents = PELDEBEX.Client.Framework.Events;
using ClientGlobal = PELDEBEX.Client.Global.Global;

namespace PELDEBEX.Client.Main.ContentPanel
{
		[Module("Main.ContentPanel.Modules.CtrlContentPanel")]
		public sealed class CtrlContentPanel : BaseUserControl
    {
        #region Fields

        private IContainer components;
        private ImageList m_imlIcons;
        private IModule m_uhUCSummary;
        private IModule m_uhUCResource;
        private IModule m_uhUCEmail;
        private IModule m_uhUCTicket;
        private IModule m_uhUCScheduler;
        private IModule m_uhUCSale;
        private IModule m_uhUCTask;
        private IModule m_uhUCOppo;
        private IModule m_uhUCRoster;
        private IModule m_uhUCInvoice;
        private IModule m_uhUCWaybill;
        private IModule m_uhUCDispatch;
        private IModule m_uhUCSMS;
        private MultiEntityArgs m_eaMultiEntityArg;
        private bool m_blUpdatingTabPages;
        private IList<ItemType> m_listCaches;
        private ctrlBaseTabControl m_tclMain;
        private XtraTabPage m_tpsSummary;
        private XtraTabPage m_tpsEmail;
        private XtraTabPage m_tpsResource;
        private XtraTabPage m_tpsTicket;
        private XtraTabPage m_tpsScheduler;
        private XtraTabPage m_tpsSale;
        private XtraTabPage m_tpsTask;
        private XtraTabPage m_tpsOppo;
        private XtraTabPage m_tpsInvoice;
        private XtraTabPage m_tpsPO;
        private XtraTabPage m_tpsWaybill;
        private XtraTabPage m_tpsDispatch;
        private XtraTabPage m_tpsRoster;
        private XtraTabPage m_tpsSMS;

        #endregion Fields

        #region Constructor

        public CtrlContentPanel()
        {
			InitializeComponent();

			InitUI();
			InitEvent();

			RegisterHandlers();
		}

		protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FrameworkEvents.RemoveSupportedEvent(ModuleName.TypeBusinessPanel, EvtKey.SelectedEntitiesOpened, OnEntitiesChanged);
                FrameworkEvents.RemoveSupportedEvent(ModuleName.TypeBusinessPanel, EvtKey.DataChanged, OnEntitiesChanged);
                if (m_uhUCSummary != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCSummary.ToString(), (Control) m_uhUCSummary);
                }
                if (m_uhUCEmail != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCEmail.ToString(), (Control) m_uhUCEmail);
                }
                if (m_uhUCResource != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCResource.ToString(), (Control) m_uhUCResource);
                }
                if (m_uhUCRoster != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCRoster.ToString(), (Control) m_uhUCRoster);
                }
                if (m_uhUCTicket != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCTicket.ToString(), (Control) m_uhUCTicket);
                }
                if (m_uhUCScheduler != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCScheduler.ToString(), (Control) m_uhUCScheduler);
                }
                if (m_uhUCSale != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCSale.ToString(), (Control) m_uhUCSale);
                }
                if (m_uhUCTask != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCTask.ToString(), (Control) m_uhUCTask);
                }
                if (m_uhUCOppo != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCOppo.ToString(), (Control) m_uhUCOppo);
                }
                if (m_uhUCInvoice != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCInvoice.ToString(), (Control) m_uhUCInvoice);
                }
                if (m_uhUCWaybill != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCWaybill.ToString(), (Control) m_uhUCWaybill);
                }
                if (m_uhUCDispatch != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCDispatch.ToString(), (Control) m_uhUCDispatch);
                }
                if (m_uhUCSMS != null)
                {
                    ConfigLayout.InstanceOf().SaveLayout(MyBase.Path, m_uhUCSMS.ToString(), (Control) m_uhUCSMS);
                }
                LanguageService.LanguageChanged -= LanguageChanged;
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// Designer layout
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new ResourceManager(typeof(CtrlContentPanel));
			m_imlIcons = new ImageList(components);
			m_tclMain = new ctrlBaseTabControl();
			((ISupportInitialize) m_tclMain).BeginInit();
			SuspendLayout();
			// 
			// m_imlIcons
			// 
			m_imlIcons.ImageSize = new Size(16, 16);
			m_imlIcons.ImageStream = (ImageListStreamer) resources.GetObject("m_imlIcons.ImageStream");
			m_imlIcons.TransparentColor = Color.Transparent;
			// 
			// m_tclMain
			// 
			m_tclMain.AllowDrop = true;
			m_tclMain.BorderStyle = BorderStyles.NoBorder;
			m_tclMain.BorderStylePage = BorderStyles.NoBorder;
			m_tclMain.Dock = DockStyle.Fill;
			m_tclMain.Font = new Font("Tahoma", 8f);
			m_tclMain.HeaderAutoFill = DefaultBoolean.False;
			m_tclMain.HeaderLocation = TabHeaderLocation.Right;
			m_tclMain.Location = new Point(0, 0);
			m_tclMain.MultiLine = DefaultBoolean.True;
			m_tclMain.Name = "m_tclMain";
			m_tclMain.Size = new Size(534, 312);
			m_tclMain.TabIndex = 2;
			// 
			// CtrlContentPanel
			// 
			Controls.Add(m_tclMain);
			Name = "CtrlContentPanel";
			Size = new Size(534, 312);
			((ISupportInitialize) m_tclMain).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Init UI
		/// </summary>
        private void InitUI()
		{
			m_tclMain.Images = ControlIconList.ImageList;
            m_tpsSummary = new XtraTabPage
            {
                Name = "Summary",
                Text = LanguageService.GetString(StringType.SUMMARY),
                ImageIndex = ControlIconList.Summary
            };
            m_tpsEmail = new XtraTabPage
            {
                Name = "Email",
                Text = LanguageService.GetString(StringType.EMAIL),
                ImageIndex = ControlIconList.Email
            };
            m_tpsScheduler = new XtraTabPage
            {
                Name = "Scheduler",
                Text = LanguageService.GetString(StringType.SCHEDULER),
                ImageIndex = ControlIconList.Calendar
            };
            m_tpsResource = new XtraTabPage
            {
                Name = "Resource",
                Text = LanguageService.GetString(StringType.RESOURCE),
                ImageIndex = ControlIconList.MyFiles
            };
            m_tpsSale = new XtraTabPage
            {
                Name = "Sale",
                Text = LanguageService.GetString(StringType.SALE),
                ImageIndex = ControlIconList.Note
            };
            m_tpsTask = new XtraTabPage
            {
                Name = "Task",
                Text = ItemName.TaskPlural,
                ImageIndex = ControlIconList.Task
            };
            m_tpsTicket = new XtraTabPage
            {
                Name = "Ticket",
                Text = LanguageService.GetString(StringType.TICKET),
                ImageIndex = ControlIconList.PhoneCall
            };
            m_tpsOppo = new XtraTabPage
            {
                Name = "Oppo",
                Text = ItemName.OpportunityPlural,
                ImageIndex = ControlIconList.Opportunity
            };
            m_tpsInvoice = new XtraTabPage
            {
                Name = "Payment",
                Text = ItemName.InvoicePlural,
                ImageIndex = ControlIconList.Invoice
            };
            m_tpsPO = new XtraTabPage
            {
                Name = "Purchase",
                Text = LanguageService.GetString(StringType.PURCHASE),
                ImageIndex = ControlIconList.PurchaseOrder
            };
            m_tpsWaybill = new XtraTabPage
            {
                Name = "Waybill",
                Text = LanguageService.GetString(StringType.WAYBILL),
                ImageIndex = ControlIconList.Waybill
            };
            m_tpsDispatch = new XtraTabPage
            {
                Name = "Dispatch",
                Text = LanguageService.GetString(StringType.DISPATCH),
                ImageIndex = ControlIconList.Ticket
            };
            m_tpsRoster = new XtraTabPage
            {
                Name = "Roster",
                Text = LanguageService.GetString(StringType.ROSTER),
                ImageIndex = ControlIconList.Roster
            };
            m_tpsSMS = new XtraTabPage
            {
                Name = "SMS",
                Text = LanguageService.GetString(StringType.SMS),
                ImageIndex = ControlIconList.SMS
            };
            if (m_tclMain.TabPages.Count > 0)
            {
                m_tclMain.SelectedTabPageIndex = 0;
            }

            RefreshStringResource();
		}

		/// <summary>
		/// Init event
		/// </summary>
        private void InitEvent()
		{
            m_tclMain.SelectedPageChanged += m_tclMain_TabSelectedPageChanged;
			LanguageService.LanguageChanged += LanguageChanged;
		}

		/// <summary>
		/// Register Handlers
		/// </summary>
		public override void RegisterHandlers()
		{
			base.RegisterHandlers();
			AddSupportedAction(Base.ActionKey.CurrentContentChanged, OnCurrentContentChanged, false);
			AddSupportedAction(Base.ActionKey.QueryCurrentContent, OnQueryCurrentContent, false);
			AddSupportedAction(Base.ActionKey.NavigateTo, OnNavigateTo, false);
			FrameworkEvents.AddSupportedEvent(ModuleName.TypeBusinessPanel, EvtKey.SelectedEntitiesOpened, OnEntitiesChanged);
			FrameworkEvents.AddSupportedEvent(ModuleName.TypeBusinessPanel, EvtKey.DataChanged, OnEntitiesChanged);
		}

        private EventArgs OnCurrentContentChanged(string command, object sender, EventArgs e)
        {
            var arg = (CurrentContentArgs)e;
			switch (arg.Type)
            {
                case ItemType.Summary:
                    if (m_tclMain.TabPages.Contains(m_tpsSummary))
                    {
                        m_tclMain.SelectedTabPage = m_tpsSummary;
                    }
                    break;
                case ItemType.Roster:
                    if (m_tclMain.TabPages.Contains(m_tpsRoster))
                    {
                        m_tclMain.SelectedTabPage = m_tpsRoster;
                    }
                    break;
			case ItemType.Email:
                    if (m_tclMain.TabPages.Contains(m_tpsEmail))
                    {
                        m_tclMain.SelectedTabPage = m_tpsEmail;
                    }
                    break;
                case ItemType.Task:
                    if (m_tclMain.TabPages.Contains(m_tpsTask))
                    {
                        m_tclMain.SelectedTabPage = m_tpsTask;
                    }
                    break;
                case ItemType.Calendar:
                    if (m_tclMain.TabPages.Contains(m_tpsScheduler))
                    {
                        m_tclMain.SelectedTabPage = m_tpsScheduler;
                    }
                    break;
                case ItemType.Resource:
                    if (m_tclMain.TabPages.Contains(m_tpsResource))
                    {
                        m_tclMain.SelectedTabPage = m_tpsResource;
                    }
                    break;
                case ItemType.Sale:
                    if (m_tclMain.TabPages.Contains(m_tpsSale))
                    {
                        m_tclMain.SelectedTabPage = m_tpsSale;
                    }
                    break;
                case ItemType.PurchaseOrder:
                    if (m_tclMain.TabPages.Contains(m_tpsPO))
                    {
                        m_tclMain.SelectedTabPage = m_tpsPO;
                    }
                    break;
                case ItemType.Oppo:
                    if (m_tclMain.TabPages.Contains(m_tpsOppo))
                    {
                        m_tclMain.SelectedTabPage = m_tpsOppo;
                    }
                    break;
                case ItemType.Payment:
                    if (m_tclMain.TabPages.Contains(m_tpsInvoice))
                    {
                        m_tclMain.SelectedTabPage = m_tpsInvoice;
                    }
                    break;
                case ItemType.Ticket:
                    if (m_tclMain.TabPages.Contains(m_tpsTicket))
                    {
                        m_tclMain.SelectedTabPage = m_tpsTicket;
                    }
                    break;
                case ItemType.Waybill:
                    if (m_tclMain.TabPages.Contains(m_tpsWaybill))
                    {
                        m_tclMain.SelectedTabPage = m_tpsWaybill;
                    }
                    break;
                case ItemType.Dispatch:
                    if (m_tclMain.TabPages.Contains(m_tpsDispatch))
                    {
                        m_tclMain.SelectedTabPage = m_tpsDispatch;
                    }
                    break;
                case ItemType.SMS:
                    if (m_tclMain.TabPages.Contains(m_tpsSMS))
                    {
                        m_tclMain.SelectedTabPage = m_tpsSMS;
                    }
                    break;
            }

			return null;
		}

        private EventArgs OnQueryCurrentContent(string command, object sender, EventArgs e)
        {
            if (m_tclMain.SelectedTabPage == m_tpsSummary)
            {
                return new CurrentContentArgs(ItemType.Summary);
            }
            if (m_tclMain.SelectedTabPage == m_tpsRoster)
            {
                return new CurrentContentArgs(ItemType.Roster);
            }
            if (m_tclMain.SelectedTabPage == m_tpsEmail)
            {
                return new CurrentContentArgs(ItemType.Email);
            }
            if (m_tclMain.SelectedTabPage == m_tpsTask)
            {
                return new CurrentContentArgs(ItemType.Task);
            }
            if (m_tclMain.SelectedTabPage == m_tpsScheduler)
            {
                return new CurrentContentArgs(ItemType.Calendar);
            }
            if (m_tclMain.SelectedTabPage == m_tpsResource)
            {
                return new CurrentContentArgs(ItemType.Resource);
            }
            if (m_tclMain.SelectedTabPage == m_tpsSale)
            {
                return new CurrentContentArgs(ItemType.Sale);
            }
            if (m_tclMain.SelectedTabPage == m_tpsPO)
            {
                return new CurrentContentArgs(ItemType.PurchaseOrder);
            }
            if (m_tclMain.SelectedTabPage == m_tpsOppo)
            {
                return new CurrentContentArgs(ItemType.Oppo);
            }
            if (m_tclMain.SelectedTabPage == m_tpsInvoice)
            {
                return new CurrentContentArgs(ItemType.Payment);
            }
            if (m_tclMain.SelectedTabPage == m_tpsTicket)
            {
                return new CurrentContentArgs(ItemType.Ticket);
            }
            if (m_tclMain.SelectedTabPage == m_tpsWaybill)
            {
                return new CurrentContentArgs(ItemType.Waybill);
            }
            if (m_tclMain.SelectedTabPage == m_tpsDispatch)
            {
                return new CurrentContentArgs(ItemType.Dispatch);
            }
            if (m_tclMain.SelectedTabPage == m_tpsSMS)
            {
                return new CurrentContentArgs(ItemType.SMS);
            }

			return null;
		}

        private EventArgs OnNavigateTo(string command, object sender, EventArgs e)
        {
            var arg = (CurrentContentArgs)e;
			LoadModule(arg.Type);

			return null;
		}

        private EventArgs OnEntitiesChanged(string command, object sender, EventArgs e)
        {
			var senderModule = (IModule) sender;
            if (!senderModule.IsPrimary)
            {
				return null;
            }

            var arg = (MultiEntityArgs)e;
            SelectedContentChange(arg.ContentItemTypes, arg.ContentType);

            if (m_tclMain.SelectedTabPage == null)
            {
                m_eaMultiEntityArg = arg;
				return null;
            }

            m_eaMultiEntityArg = arg;
            RefreshModule();
            RefreshStringResource();

			return null;
		}

		#endregion Handlers

		#region Functions

		private void AddTabPageByType(ItemType type)
        {
			XtraTabPage page = null;
			switch (type)
			{
                case ItemType.Summary:
					page = m_tpsSummary;
					break;
				case ItemType.Email:
					page = m_tpsEmail;
					break;
				case ItemType.Roster:
					page = m_tpsRoster;
					break;
				case ItemType.Task:
					page = m_tpsTask;
					break;
				case ItemType.Calendar:
					page = m_tpsScheduler;
					break;
				case ItemType.Resource:
					page = m_tpsResource;
					break;
				case ItemType.Sale:
					page = m_tpsSale;
					break;
				case ItemType.PurchaseOrder:
					page = m_tpsPO;
					break;
				case ItemType.Oppo:
					page = m_tpsOppo;
					break;
				case ItemType.Payment:
					page = m_tpsInvoice;
					break;
				case ItemType.Ticket:
					page = m_tpsTicket;
					break;
				case ItemType.Waybill:
					page = m_tpsWaybill;
					break;
				case ItemType.Dispatch:
					page = m_tpsDispatch;
					break;
				case ItemType.SMS:
					page = m_tpsSMS;
					break;
			}
			 
            if (page != null && !m_tclMain.TabPages.Contains(page))
            {
                page.Tag = type;
                m_tclMain.TabPages.Add(page);
            }
            else if (page != null && m_tclMain.TabPages.Contains(page))
            {
                page.PageVisible = true;
            }
		}

		private void SelectedContentChange(IList<ItemType> contentItemTypes, ItemType contentType)
        {
			m_blUpdatingTabPages = true;
            SuspendLayout();
            try
            {
                var selectedType = ItemType.Summary;
                var selected = m_tclMain.SelectedTabPage;

                if (contentType == ItemType.Unknown)
                {
                    if (selected != null)
                    {
                        selectedType = (ItemType) selected.Tag;
                    }
                }
                else
                {
                    selectedType = contentType;
                }

                if (!EquatableUtils.IsListEqual(contentItemTypes, m_listCaches, true))
                {
                    //---- Remove ----
                    var listRemove = new List<XtraTabPage>();
                    foreach (XtraTabPage page in m_tclMain.TabPages)
                    {
                        listRemove.Add(page);
                    }
                    foreach (var page in listRemove)
                    {
                        m_tclMain.TabPages.Remove(page);
                        if ((ItemType) page.Tag == ItemType.Summary)
                        {
                            m_uhUCSummary?.PerformAction("hrjyo", this, EventArgs.Empty);
                        }

                    }
                    //---- Add ----
                    if (contentItemTypes.Contains(ItemType.Summary))
                    {
                        AddTabPageByType(ItemType.Summary);
                    }
                    if (contentItemTypes.Contains(ItemType.Email) && ClientGlobal.IsEnabled(ClientFeatureType.Email))
                    {
                        AddTabPageByType(ItemType.Email);
                    }
                    if (contentItemTypes.Contains(ItemType.Calendar) && ClientGlobal.IsEnabled(ClientFeatureType.Calendar))
                    {
                        AddTabPageByType(ItemType.Calendar);
                    }
                    if (contentItemTypes.Contains(ItemType.Resource))
                    {
                        AddTabPageByType(ItemType.Resource);
                    }
                    if (contentItemTypes.Contains(ItemType.Sale) && ClientGlobal.IsEnabled(ClientFeatureType.Sale))
                    {
                        AddTabPageByType(ItemType.Sale);
                    }
                    if (contentItemTypes.Contains(ItemType.Roster) && ClientGlobal.IsEnabled(ClientFeatureType.Rota))
                    {
                        AddTabPageByType(ItemType.Roster);
                    }
                    if (contentItemTypes.Contains(ItemType.Task))
                    {
                        AddTabPageByType(ItemType.Task);
                    }
                    if (contentItemTypes.Contains(ItemType.Ticket)
                        && ClientGlobal.IsEnabled(ClientFeatureType.Ticket))
                    {
                        AddTabPageByType(ItemType.Ticket);
                    }
                    if (contentItemTypes.Contains(ItemType.Oppo))
                    {
                        AddTabPageByType(ItemType.Oppo);
                    }

                    if (ClientGlobal.IsEnabled(ClientFeatureType.Payment) && contentItemTypes.Contains(ItemType.Payment))
                    {
                        AddTabPageByType(ItemType.Payment);
                    }

                    if (ClientGlobal.IsEnabled(ClientFeatureType.Waybill)
                        && contentItemTypes.Contains(ItemType.Waybill))
                    {
                        AddTabPageByType(ItemType.Waybill);
                    }

                    if (ClientGlobal.IsEnabled(ClientFeatureType.Dispatch)
                        && contentItemTypes.Contains(ItemType.Dispatch))
                    {
                        AddTabPageByType(ItemType.Dispatch);
                    }
                    if (ClientGlobal.IsEnabled(ClientFeatureType.SendSMS)
                        && contentItemTypes.Contains(ItemType.SMS))
                    {
                        AddTabPageByType(ItemType.SMS);
                    }
                }

                m_listCaches = new List<ItemType>(contentItemTypes);

                if (m_tclMain.TabPages.Count > 0)
                {
                    XtraTabPage xTabPage = m_tclMain.TabPages[0];
                    if (selectedType != ItemType.Unknown)
                    {
                        xTabPage = m_tclMain.TabPages
                            .SingleOrDefault(t => (ItemType) t.Tag == selectedType);
                        if (xTabPage == null)
                        {
                            xTabPage = m_tclMain.TabPages[0];
                        }
                    }

                    m_tclMain.SelectedTabPage = xTabPage;
                }
            }
            finally
            {
                ResumeLayout();
                m_blUpdatingTabPages = false;
            }
		}

		private void RefreshModule()
        {
            LoadModule();

			if (m_tclMain.SelectedTabPage == m_tpsSummary)
			{
				m_uhUCSummary.ShowUI(false, m_tpsSummary, true);
				ConfigLayout.InstanceOf().LoadLayout(MyBase.Path,
					m_uhUCSummary.ToString(), (Control) m_uhUCSummary);

				m_uhUCSummary.PerformAction(Base.ActionKey.RefreshDataAfterChanged, this,
					m_eaMultiEntityArg);
			}
			else if (m_tclMain.SelectedTabPage == m_tpsRoster)
			{
				m_uhUCRoster.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}
			else if (m_tclMain.SelectedTabPage == m_tpsEmail)
			{
				m_uhUCEmail.PerformAction(Base.ActionKey.LoadEmailList, this,
					m_eaMultiEntityArg);
			}
			else if (m_tclMain.SelectedTabPage == m_tpsTask)
			{
				m_uhUCTask.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}
			else if (m_tclMain.SelectedTabPage == m_tpsScheduler)
			{
				m_uhUCScheduler.PerformAction(Base.ActionKey.LoadScheduler, this,
					m_eaMultiEntityArg);
			}
			else if (m_tclMain.SelectedTabPage == m_tpsResource)
			{
				m_uhUCResource.PerformAction(Base.ActionKey.LoadEntityIdList, this,
					m_eaMultiEntityArg);
			}
			else if (m_tclMain.SelectedTabPage == m_tpsSale)
			{
				m_uhUCSale.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}
			else if (m_tclMain.SelectedTabPage == m_tpsOppo)
			{
				m_uhUCOppo.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}
			else if (m_tclMain.SelectedTabPage == m_tpsInvoice)
			{
				m_uhUCInvoice.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}
			else if (m_tclMain.SelectedTabPage == m_tpsTicket)
			{
				m_uhUCTicket.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}
			else if (m_tclMain.SelectedTabPage == m_tpsWaybill)
			{
				m_uhUCWaybill.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}
			else if (m_tclMain.SelectedTabPage == m_tpsDispatch)
			{
				m_uhUCDispatch.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}else if (m_tclMain.SelectedTabPage == m_tpsSMS)
			{
				m_uhUCSMS.PerformAction(Base.ActionKey.LoadEntityList, this, m_eaMultiEntityArg.ToLoadingEventArgs());
			}
		}

		private void LoadModule()
        {
            if (m_tclMain.SelectedTabPage != null)
            {
                LoadModule((ItemType) m_tclMain.SelectedTabPage.Tag);
            }
		}

        private void LoadModule(ItemType it)
        {
            if (it == ItemType.Summary && m_uhUCSummary == null)
            {
                var mi = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlSummary];
                m_uhUCSummary = mi.CreateModule(this, true);
                m_uhUCSummary.ShowUI(false, m_tpsSummary, true);
                ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCSummary.ToString(), (Control) m_uhUCSummary);
            }
            else if (it == ItemType.Email)
            {
                if (m_uhUCEmail == null)
                {
                    var mi = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentEmail];
                    m_uhUCEmail = mi.CreateModule(this, true);
                    m_uhUCEmail.ShowUI(false, m_tpsEmail, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCEmail.ToString(), (Control) m_uhUCEmail);
                }
            }
            else if (it == ItemType.Roster)
            {
                if (m_uhUCRoster == null)
                {
                    m_uhUCRoster = ModuleInfoCollection.InstanceOf()[ModuleName.ModuleContentRoster].PrimaryModule;
                    m_uhUCRoster.ShowUI(false, m_tpsRoster, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCRoster.ToString(), (Control) m_uhUCRoster);
                }
            }
            else if (it == ItemType.Task)
            {
                if (m_uhUCTask == null)
                {
                    m_uhUCTask =
                        ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentTask].PrimaryModule;
                    m_uhUCTask.ShowUI(false, m_tpsTask, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCTask.ToString(), (Control) m_uhUCTask);
                }
            }
            else if (it == ItemType.Calendar)
            {
                if (m_uhUCScheduler == null)
                {
                    var mi = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentScheduler];
                    m_uhUCScheduler = mi.CreateModule(this, true);
                    m_uhUCScheduler.ShowUI(false, m_tpsScheduler, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCScheduler.ToString(), (Control) m_uhUCScheduler);
                }
            }
            else if (it == ItemType.Resource)
            {
                if (m_uhUCResource == null)
                {
                    var mi = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentStaff];
                    m_uhUCResource = mi.CreateModule(this, true);
                    m_uhUCResource.ShowUI(false, m_tpsResource, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCResource.ToString(), (Control) m_uhUCResource);
                }
            }
            else if (it == ItemType.Sale)
            {
                if (m_uhUCSale == null)
                {
                    m_uhUCSale = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentSale]
                        .PrimaryModule;
                    m_uhUCSale.ShowUI(false, m_tpsSale, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCSale.ToString(), (Control) m_uhUCSale);
                }
            }
            else if (it == ItemType.Oppo)
            {
                if (m_uhUCOppo == null)
                {
                    m_uhUCOppo =
                        ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentOppo]
                            .PrimaryModule;
                    m_uhUCOppo.ShowUI(false, m_tpsOppo, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCOppo.ToString(), (Control) m_uhUCOppo);
                }
            }
            else if (it == ItemType.Payment)
            {
                if (m_uhUCInvoice == null)
                {
                    m_uhUCInvoice = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentInvoice].PrimaryModule;
                    m_uhUCInvoice.ShowUI(false, m_tpsInvoice, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCInvoice.ToString(), (Control) m_uhUCInvoice);
                }
            }
            else if (it == ItemType.Ticket)
            {
                if (m_uhUCTicket == null)
                {
                    m_uhUCTicket = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentTicket].PrimaryModule;
                    m_uhUCTicket.ShowUI(false, m_tpsTicket, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCTicket.ToString(), (Control) m_uhUCTicket);
                }
            }
            else if (it == ItemType.Waybill)
            {
                if (m_uhUCWaybill == null)
                {
                    m_uhUCWaybill = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentWaybill].PrimaryModule;
                    m_uhUCWaybill.ShowUI(false, m_tpsWaybill, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCWaybill.ToString(), (Control) m_uhUCWaybill);
                }
            }
            else if (it == ItemType.Dispatch)
            {
                if (m_uhUCDispatch == null)
                {
                    m_uhUCDispatch = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentDispatch].PrimaryModule;
                    m_uhUCDispatch.ShowUI(false, m_tpsDispatch, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCDispatch.ToString(), (Control) m_uhUCDispatch);
                }
            }
            else if (it == ItemType.SMS)
            {
                if (m_uhUCSMS == null)
                {
                    m_uhUCSMS = ModuleInfoCollection.InstanceOf()[ModuleName.CtrlContentSMS].PrimaryModule;
                    m_uhUCSMS.ShowUI(false, m_tpsSMS, true);
                    ConfigLayout.InstanceOf().LoadLayout(MyBase.Path, m_uhUCSMS.ToString(), (Control) m_uhUCSMS);
                }
            }
		}

		#endregion Functions

		#region Events

		/// <summary>
		/// MyTab SelectedTabPageChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_tclMain_TabSelectedPageChanged(object sender, TabPageChangedEventArgs e)
		{
            if (m_blUpdatingTabPages)
			{
				return;
			}
			
			RefreshModule();

			var arg = (CurrentContentArgs) OnQueryCurrentContent(null, null, null);
			ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(EvtKey.SelectedContentChanged, this,
				new ContentTabChangedEventArgs(arg?.Type ?? ItemType.Unknown));
		}

		private void LanguageChanged(object sender, string e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(RefreshLanguage));
				return;
			}

			RefreshLanguage();
        }

		private void RefreshLanguage()
		{
			RefreshStringResource();
		}

        private void RefreshStringResource()
        {
            if (m_tpsSummary != null)
			{
				m_tpsSummary.Text = LanguageService.GetString(StringType.SUMMARY);
				m_tpsSummary.Tooltip = LanguageService.GetString(StringType.SUMMARY);
			}
			if (m_tpsEmail != null)
			{
				m_tpsEmail.Text = LanguageService.GetString(StringType.EMAIL);
				m_tpsEmail.Tooltip = LanguageService.GetString(StringType.EMAIL);
			}
			if (m_tpsResource != null)
			{
				m_tpsResource.Text = LanguageService.GetString(StringType.RESOURCE);
				m_tpsResource.Tooltip = LanguageService.GetString(StringType.RESOURCE);
			}
			if (m_tpsTicket != null)
			{
				m_tpsTicket.Text = LanguageService.GetString(StringType.TICKET);
				m_tpsTicket.Tooltip = LanguageService.GetString(StringType.TICKET);
			}
			if (m_tpsScheduler != null)
			{
				m_tpsScheduler.Text = LanguageService.GetString(StringType.SCHEDULER);
				m_tpsScheduler.Tooltip = LanguageService.GetString(StringType.SCHEDULER);
			}
			if (m_tpsSale != null)
			{
				m_tpsSale.Text = LanguageService.GetString(StringType.SALE);
				m_tpsSale.Tooltip = LanguageService.GetString(StringType.SALE);
			}
			if (m_tpsRoster != null)
			{
				m_tpsRoster.Text = LanguageService.GetString(StringType.ROSTER);
				m_tpsRoster.Tooltip = LanguageService.GetString(StringType.ROSTER);
			}
			if (m_tpsTask != null)
			{
				m_tpsTask.Text = ItemName.TaskPlural;
				m_tpsTask.Tooltip = ItemName.TaskPlural;
			}
			if (m_tpsOppo != null)
			{
				m_tpsOppo.Text = ItemName.OpportunityPlural;
				m_tpsOppo.Tooltip = ItemName.OpportunityPlural;
			}
			if (m_tpsInvoice != null)
			{
				m_tpsInvoice.Text = ItemName.InvoicePlural;
				m_tpsInvoice.Tooltip = ItemName.InvoicePlural;
			}
			if (m_tpsPO != null)
			{
				m_tpsPO.Text = LanguageService.GetString(StringType.PURCHASE);
				m_tpsPO.Tooltip = LanguageService.GetString(StringType.PURCHASE);
			}
			if (m_tpsWaybill != null)
			{
				m_tpsWaybill.Text = LanguageService.GetString(StringType.WAYBILL);
				m_tpsWaybill.Tooltip = LanguageService.GetString(StringType.WAYBILL);
			}
			if (m_tpsDispatch != null)
			{
				m_tpsDispatch.Text = LanguageService.GetString(StringType.DISPATCH);
				m_tpsDispatch.Tooltip = LanguageService.GetString(StringType.DISPATCH);
			}
			if (m_tpsSMS != null)
			{
				m_tpsSMS.Text = LanguageService.GetString(StringType.SMS);
				m_tpsSMS.Tooltip = LanguageService.GetString(StringType.SMS);
			}
        }

		#endregion Events
	}
}
