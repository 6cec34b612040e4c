using System.Collections.Generic;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Framework.Main.ContentPanel.EventArgs
{
    /// <summary>A content type, as asked for or answered by the content panel.</summary>
    public class CurrentContentArgs : System.EventArgs
    {
        public CurrentContentArgs(ItemType type) => Type = type;

        public ItemType Type { get; }
    }

    /// <summary>The content type of the tab picked in the content panel.</summary>
    public class ContentTabChangedEventArgs : System.EventArgs
    {
        public ContentTabChangedEventArgs(ItemType type) => Type = type;

        public ItemType Type { get; }
    }
}

namespace PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs
{
    /// <summary>The selection of the business panel: its entities, their content types and the content type asked for.</summary>
    public class MultiEntityArgs : EntityListArgs
    {
        public MultiEntityArgs(IList<long> entityIds, IList<ItemType> contentItemTypes, ItemType contentType)
            : base(entityIds)
        {
            ContentItemTypes = contentItemTypes;
            ContentType = contentType;
        }

        public IList<ItemType> ContentItemTypes { get; }

        public ItemType ContentType { get; }

        /// <summary>The entities, as the list modules load them.</summary>
        public EntityListArgs ToLoadingEventArgs() => new EntityListArgs(EntityIds);
    }
}

namespace PELDEBEX.Client.Framework.Main.ContentPanel
{
    public static class MyBase
    {
        /// <summary>Folder of this panel's layouts.</summary>
        public const string Path = @"Client\ContentPanel";
    }
}
