/*
 * Pairs a string key with an integer index in two public fields.
 */
using System;

namespace Models
{
    internal class NamedIndex
    {
        public string Key;
        public int Index;

        internal NamedIndex(string key, int index)
        {
            this.Key = key;
            this.Index = index;
        }
    }
}
