using ReplayEvents;

namespace ReplayModel
{
    /// <summary>A player of a replayed hand: his name, and his cards from the street they are seen on.</summary>
    internal class ReplayEntry
    {
        internal string Name;
        /// <summary>The player the hand was loaded for (the hero).</summary>
        internal bool IsMarked;
        internal string[] Cards;
        /// <summary>The street from which the cards are known (0 for the hero's own cards).</summary>
        internal int ShownOn;

        /// <summary>The cards known on the street being shown, or null while they are hidden.</summary>
        internal string[] GetCard(EntryListEventArgs e)
        {
            return this.Cards != null && e.Street >= this.ShownOn ? this.Cards : null;
        }
    }
}
