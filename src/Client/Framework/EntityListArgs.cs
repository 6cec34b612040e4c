using System.Collections.Generic;

namespace PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs
{
    /// <summary>The entities of a selection, as content modules load them.</summary>
    public class EntityListArgs : System.EventArgs
    {
        public EntityListArgs(IList<long> entityIds) => EntityIds = entityIds;

        public IList<long> EntityIds { get; }
    }
}
