/*
 * Holds one record built from a code string, a flag, a label and an owner. The constructor splits
 * the code into two-character parts, and the other fields keep their defaults until other code
 * fills them.
 */
using System;

namespace Records
{
    class CodeEntry
    {
        internal String Prefix;
        internal String Suffix;
        internal int FirstIndex;
        internal int SecondIndex;
        internal String Label;
        internal Boolean Flag;
        internal String Tag;
        internal Double Value;
        internal Double Ratio;
        internal Game.HandContext Details;
        internal String Owner;

        internal CodeEntry(String code, Boolean flag, String label, String owner)
        {
            // The code needs at least four characters: "ABCD" gives Prefix "AB" and Suffix "CD",
            // and any later characters are ignored.
            this.Prefix = code.Substring(0x0, 0x2);
            this.Suffix = code.Substring(0x2, 0x2);
            this.Flag = flag;
            this.Label = label;
            this.Owner = owner;
        }

        public CodeEntry()
        {
        }
    }
}
