using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PELDEBEX.Client.Framework;

namespace PELDEBEX.Client.Start
{
    /// <summary>The host's part: a main window showing the content panel, and the primary business panel raising the selection.</summary>
    internal static class Host
    {
        /// <summary>Reads the selection from the arguments: content type names and entity ids.</summary>
        public static void Run<T>(string panelName, string selectionEvent, string[] args, Func<List<long>, List<T>, EventArgs> selection)
        {
            var ids = new List<long>();
            var types = new List<T>();
            foreach (var arg in args)
            {
                if (long.TryParse(arg, out var id))
                {
                    ids.Add(id);
                }
                else
                {
                    types.Add((T) Enum.Parse(typeof(T), arg, true));
                }
            }

            var form = new Form { Text = "PELDEBEX " + panelName, Size = new Size(800, 500) };
            ModuleInfoCollection.InstanceOf()[panelName].PrimaryModule.ShowUI(false, form);
            var businessPanel = ModuleInfoCollection.InstanceOf()["Main.BusinessPanel.Modules.ctrlBusinessPanel"].PrimaryModule;
            businessPanel.RaiseSupportedEvent(selectionEvent, businessPanel, selection(ids, types));
            Application.Run(form);
        }
    }
}
