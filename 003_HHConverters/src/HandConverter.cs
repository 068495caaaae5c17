using System;
using HHConverters.Converters;
using HHConverters.XmlHands;

namespace HHConverters
{
    /// <summary>
    /// Converts a hand text of any supported site: the converter whose ValidateHeader accepts the
    /// text parses it. Throws when no converter accepts it, or when the chosen one fails.
    /// </summary>
    public static class HandConverter
    {
        public static XmlHand Convert(string hh)
        {
            if (PokerStarsConverter.ValidateHeader(hh))
                return new PokerStarsConverter(hh).Hand;
            if (IPokerConverter.ValidateHeader(hh))
                return new IPokerConverter(hh).Hand;
            if (Poker888Converter.ValidateHeader(hh))
                return new Poker888Converter(hh).Hand;
            if (OnGameConverter.ValidateHeader(hh))
                return new OnGameConverter(hh).Hand;
            if (BossConverter.ValidateHeader(hh))
                return new BossConverter(hh).Hand;
            if (MicrogamingConverter.ValidateHeader(hh))
                return new MicrogamingConverter(hh).Hand;
            throw new NotSupportedException("Unknown hand history format");
        }
    }
}
