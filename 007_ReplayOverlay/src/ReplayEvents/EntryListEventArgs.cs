using System;
using System.Collections.Generic;
using ReplayModel;

namespace ReplayEvents
{
    /// <summary>The players of a replayed hand, as seen on the street being shown.</summary>
    internal class EntryListEventArgs : EventArgs
    {
        internal List<ReplayEntry> Entries;
        internal int Street;

        internal EntryListEventArgs(List<ReplayEntry> entries, int street)
        {
            this.Entries = entries;
            this.Street = street;
        }
    }
}
