/*
 * Wraps each source item in a SyncControllerBase sharing one session and a true flag, returning
 * them in input order.
 */
using System.Collections.Generic;

namespace DalraVel
{
    public static class ColumnFactory
    {
        public static List<SyncControllerBase> WrapItems(List<SourceItem> items, IRuntimeSession session)
        {
            var d = new List<SyncControllerBase>();
            foreach (SourceItem s in items)
                d.Add(new SyncControllerBase(s, session, true));
            return d;
        }
    }
}
