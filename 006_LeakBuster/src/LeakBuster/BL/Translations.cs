/*
 * Declares a nested enumeration of the supported languages with explicit integer values, where
 * zero (NotSet) means no language has been chosen.
 */
using System.Runtime.CompilerServices;

namespace LeakBuster.BL
{
    public class Translations
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Translations()
        {
        }

        public enum Languages : int
        {
            NotSet = 0,
            English = 1,
            Italian = 2,
            French = 3,
            Spanish = 4,
            Russian = 5,
            German = 6,
            Dutch = 7,
        }
    }
}
