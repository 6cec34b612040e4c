using System.Collections.Generic;
using PELDEBEX.ServerCluster.Common;

namespace PELDEBEX.Client.Framework.Main.ContentPanel.EventArgs
{
    /// <summary>A content type, as asked for or answered by the content panel.</summary>
    public class CurrentContentArgs : System.EventArgs
    {
        public CurrentContentArgs(ItemType type) => Type = type;

        public ItemType Type { get; }
    }
}

namespace PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs
{
    /// <summary>The selection of the business panel: its entities and their content types.</summary>
    public class MultiEntityArgs : EntityListArgs
    {
        public MultiEntityArgs(IList<long> entityIds, IList<ItemType> contentItems)
            : base(entityIds) => ContentItems = contentItems;

        public IList<ItemType> ContentItems { get; }
    }
}
