using System;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.ServerCluster.Common;

namespace PELDEBEX.Client.Start
{
    /// <summary>Starts the older version's content panel with a selection, e.g. "ENTITY DOCUMENT TASK 101".</summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args) =>
            Host.Run<ItemType>("Main.ContentPanel.Modules.ctrlContentPanel", "Main.BusinessPanel.EventKeys.SelectedEntitiesChanged", args,
                (ids, types) => new MultiEntityArgs(ids, types));
    }
}
