using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTab;

namespace PELDEBEX.Library.BaseTabControl
{
    /// <summary>The product's tab control.</summary>
    public class ctrlBaseTabControl : XtraTabControl
    {
    }
}

namespace PELDEBEX.Utils.Common
{
    public static class EquatableUtils
    {
        /// <summary>Whether two lists hold the same items, in the same order unless ignoreOrder; a null list equals an empty one.</summary>
        public static bool IsListEqual<T>(IList<T> first, IList<T> second, bool ignoreOrder)
        {
            IEnumerable<T> a = first ?? new T[0], b = second ?? new T[0];
            if (ignoreOrder)
            {
                a = a.OrderBy(x => x);
                b = b.OrderBy(x => x);
            }
            return a.SequenceEqual(b);
        }
    }
}
