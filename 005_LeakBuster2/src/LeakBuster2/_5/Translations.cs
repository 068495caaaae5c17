/*
 * Defines the seven selectable languages as a nested enum numbered from zero.
 */
namespace LeakBuster2._5
{
    public class Translations
    {
        public enum Languages
        {
            English,
            Italian,
            French,
            Spanish,
            Russian,
            German,
            Dutch,
        }        
    }
}
