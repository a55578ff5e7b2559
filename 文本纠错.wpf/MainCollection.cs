/*
 * Ordered collection of Main items that can also be looked up by their Guid Id.
 */
using System;

namespace 文本纠错.wpf
{
    public class MainCollection : System.Collections.ObjectModel.KeyedCollection<Guid, Main>
    {
        protected override Guid GetKeyForItem(Main item)
        {
            return item.Id;
        }
    }
}
