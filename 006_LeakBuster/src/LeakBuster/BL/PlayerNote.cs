namespace LeakBuster.BL
{
    /// <summary>
    /// A note on a player (Player.PlayerNotes).
    /// </summary>
    public class PlayerNote
    {
    }
}
