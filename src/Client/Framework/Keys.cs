namespace PELDEBEX.Client.Framework.Common
{
    public static class Base
    {
        /// <summary>Keys of the actions that modules answer.</summary>
        public static class ActionKey
        {
            public const string CurrentContentChanged = "Base.ActionKey.CurrentContentChanged";
            public const string QueryCurrentContent = "Base.ActionKey.QueryCurrentContent";
            public const string NavigateTo = "Base.ActionKey.NavigateTo";
            public const string RefreshDataAfterChanged = "Base.ActionKey.RefreshDataAfterChanged";
            public const string LoadEntityList = "Base.ActionKey.LoadEntityList";
            public const string LoadEmailList = "Base.ActionKey.LoadEmailList";
            public const string LoadScheduler = "Base.ActionKey.LoadScheduler";
            public const string LoadEntityIdList = "Base.ActionKey.LoadEntityIdList";
        }
    }

    /// <summary>Names of the modules in the registry.</summary>
    public static class ModuleName
    {
        public const string TypeBusinessPanel = "Main.BusinessPanel.Modules.ctrlBusinessPanel";
        public const string CtrlSummary = "Main.Summary.Modules.CtrlSummary";
        public const string CtrlContentEmail = "Main.Email.Modules.CtrlContentEmail";
        public const string CtrlContentScheduler = "Main.Scheduler.Modules.CtrlContentScheduler";
        public const string CtrlContentStaff = "Main.Staff.Modules.CtrlContentStaff";
        public const string CtrlContentSale = "Main.Sale.Modules.CtrlContentSale";
        public const string ModuleContentRoster = "Main.Roster.Modules.ModuleContentRoster";
        public const string CtrlContentTask = "Main.Task.Modules.CtrlContentTask";
        public const string CtrlContentTicket = "Main.Ticket.Modules.CtrlContentTicket";
        public const string CtrlContentOppo = "Main.Oppo.Modules.CtrlContentOppo";
        public const string CtrlContentInvoice = "Main.Invoice.Modules.CtrlContentInvoice";
        public const string CtrlContentWaybill = "Main.Waybill.Modules.CtrlContentWaybill";
        public const string CtrlContentDispatch = "Main.Dispatch.Modules.CtrlContentDispatch";
        public const string CtrlContentSMS = "Main.SMS.Modules.CtrlContentSMS";
    }

    /// <summary>Keys of the events that modules raise.</summary>
    public static class EvtKey
    {
        public const string SelectedEntitiesOpened = "Main.BusinessPanel.EventKeys.SelectedEntitiesOpened";
        public const string DataChanged = "Main.BusinessPanel.EventKeys.DataChanged";
        public const string SelectedContentChanged = "Main.ContentPanel.EventKeys.SelectedContentChanged";
    }
}
