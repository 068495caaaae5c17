using System;

namespace HHConverters.XmlHands
{
    /// <summary>
    /// Maps the currency signs that stand before amounts in hand texts to Currencies and back.
    /// </summary>
    public static class CurrencyHelper
    {
        const string Signs = "$€£";

        public static bool IsCurrency(char c)
        {
            return Signs.IndexOf(c) >= 0;
        }

        public static Currencies Recognize(char c)
        {
            int i = Signs.IndexOf(c);
            if (i < 0)
                throw new ArgumentException("Not a currency sign: " + c);
            return (Currencies)i;
        }

        public static char Recognize(Currencies currency)
        {
            return Signs[(int)currency];
        }
    }
}
