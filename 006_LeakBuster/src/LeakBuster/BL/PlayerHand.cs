/*
 * Empty class with no members, declaring only the PlayerHand type.
 */
namespace LeakBuster.BL
{
    public class PlayerHand
    {
    }
}
