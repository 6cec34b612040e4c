using System;
using PELDEBEX.Client.Framework.Common;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Start
{
    /// <summary>Starts this version's content panel with a selection, e.g. "Summary Task Oppo 101 102".</summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args) =>
            Host.Run<ItemType>("Main.ContentPanel.Modules.CtrlContentPanel", EvtKey.SelectedEntitiesOpened, args,
                (ids, types) => new MultiEntityArgs(ids, types, ItemType.Unknown));
    }
}
