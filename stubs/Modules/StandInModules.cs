// Stand-ins for the product's other modules, which its host program loads beside the content panel:
// the content modules that the panel's tabs host, and the business panel that raises the selection.
using System;
using System.Windows.Forms;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Common;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;

namespace PELDEBEX.Client.StandInModules
{
    /// <summary>A content module: shows in its tab the last request it was given (action key, entities).</summary>
    [Module(ModuleName.CtrlSummary), Module(ModuleName.CtrlContentEmail), Module(ModuleName.CtrlContentScheduler)]
    [Module(ModuleName.CtrlContentStaff), Module(ModuleName.CtrlContentSale), Module(ModuleName.ModuleContentRoster)]
    [Module(ModuleName.CtrlContentTask), Module(ModuleName.CtrlContentTicket), Module(ModuleName.CtrlContentOppo)]
    [Module(ModuleName.CtrlContentInvoice), Module(ModuleName.CtrlContentWaybill), Module(ModuleName.CtrlContentDispatch)]
    [Module(ModuleName.CtrlContentSMS)]
    [Module("Entity.EntitySummary.Modules.ctrlEntitySummary"), Module("Email.ListPanel.Modules.ctrlEmailList")]
    [Module("Recording.ListPanel.Modules.ctrlRecordingList"), Module("Documents.DocumentDepot.Modules.ctrlDocumentDepot")]
    [Module("Fax.ListPanel.Modules.ctrlFaxList"), Module("Phone.ListPanel.Modules.ctrlPhoneLineList")]
    [Module("Calendar.ListPanel.Modules.ctrlCalendarList"), Module("Note.ListPanel.Modules.ctrlNoteList")]
    [Module("Task.Module.ListPanel"), Module("Opportunity.Module.ListPanel"), Module("Lead.Module.ListPanel")]
    public sealed class ContentModule : BaseUserControl
    {
        private static readonly string[] s_loadKeys =
        {
            Base.ActionKey.RefreshDataAfterChanged, Base.ActionKey.LoadEntityList, Base.ActionKey.LoadEmailList,
            Base.ActionKey.LoadScheduler, Base.ActionKey.LoadEntityIdList,
            "Framework.Entity.EntitySummary.Load", "Documents.DocumentDepot.SupportedKeys.Load",
            "Email.ListPanel.SupportedKeys.Load", "Recording.ListPanel.SupportedKeys.Load", "Fax.ListPanel.SupportedKeys.Load",
            "Phone.ListPanel.SupportedKeys.Load", "Calendar.ListPanel.SupportedKeys.Load", "Note.ListPanel.SupportedKeys.Load",
            "Task.ListPanel.SupportedKeys.Load", "Opportunity.ListPanel.SupportedKeys.LoadOpp",
            "Opportunity.ListPanel.SupportedKeys.LoadLead"
        };

        private readonly Label m_lblRequest = new Label { Name = "m_lblRequest", Dock = DockStyle.Top, Height = 60 };

        public ContentModule()
        {
            Controls.Add(m_lblRequest);
            RegisterHandlers();
        }

        public string LastKey { get; private set; }

        public EventArgs LastArgs { get; private set; }

        public override void RegisterHandlers()
        {
            base.RegisterHandlers();
            foreach (var key in s_loadKeys)
            {
                AddSupportedAction(key, OnLoad);
            }
        }

        private EventArgs OnLoad(string key, object sender, EventArgs e)
        {
            LastKey = key;
            LastArgs = e;
            var entities = (e as EntityListArgs)?.EntityIds ?? new long[0];
            m_lblRequest.Text = ToString() + Environment.NewLine + key + Environment.NewLine
                + "Entities: " + string.Join(", ", entities);
            return null;
        }
    }

    /// <summary>The business panel: raises, through its module, the selection the host hands it.</summary>
    [Module(ModuleName.TypeBusinessPanel)]
    public sealed class BusinessPanel : BaseUserControl
    {
    }
}
