/*
 * Wraps a card code string, gets the card's rank from the code's first character, and loads card
 * face images from embedded resources whose names put fixed prefix and suffix strings around a
 * code. The card back and dealer images come from the project resources instead.
 */
using System.Drawing;
using System.Reflection;
using SwhgXoAbe4fFDBcub5V;

namespace Cards
{
    class Card
    {
        public string Code;

        public Card()
        {
            Code = "";
        }

        public Card(string s)
        {
            Code = s;
        }

        /// <summary>
        /// Copies only Code into a new Card, so the clone and the original never share an object.
        /// </summary>
        internal Card Clone()
        {
            return new Card()
            {
                Code = this.Code
            };
        }

        public int Rank
        {
            get
            {
                // Only the first character is looked up, so an empty Code, which the default
                // constructor leaves, throws here.
                return (RankParsing.RankParser.RankIndex(this.Code[0].ToString()));
            }
        }
        internal static Image scrap(string e)
        {
            return (Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream
                    (StringTable.YRbBRh3si7(263910) + e + StringTable.YRbBRh3si7(263962))));
        }
        public Image GetImage()
        {
            return (Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream
                (StringTable.YRbBRh3si7(263974) + this.Code + StringTable.YRbBRh3si7(264026))));
        }

        public static Image GetCardBackImage()
        {
            return (JaldaVio.Properties.Resources.cardback);
        }
        public static Image GetDealerImage()
        {
            return (JaldaVio.Properties.Resources.dealer);
        }

    };
}
