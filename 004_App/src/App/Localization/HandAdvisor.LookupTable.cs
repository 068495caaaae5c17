/*
 * Builds a fixed lookup from five text keys to lists of text values, all fetched from StringTable
 * by integer id, as part of the partial HandAdvisor class. BuildLookupTable keeps no state of its
 * own. Each call creates and fills a new Hashtable and hands it back, so whoever keeps the result
 * owns it, and later calls never see changes made to an earlier table. Readers get each value back
 * as object and must cast it to List<string> before use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;
using App.Localization;


namespace App.Localization
{
    internal partial class HandAdvisor
    {
        /// <summary>
        /// NoInlining stops the JIT from folding this method into its callers, so it always runs as
        /// its own call frame. The return type is the non-generic Hashtable, whose indexer gives
        /// null for an absent key instead of throwing, so callers need a null check as well as a
        /// cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Hashtable BuildLookupTable()
        {

            // A new table is made on every call. Hashtable.Add throws ArgumentException on a null
            // key or on a key already present. So if StringTable.Get returned null, or the same
            // text for two of the key ids below, building would fail at that Add rather than
            // quietly overwrite an entry.
            Hashtable set_sizes = new Hashtable();

            // First entry: the key comes from id 98974, followed by 41 value ids. Fourteen of them
            // step by 8 (98984 to 99088) and twenty-seven step by 10 (99098 to 99358). The list
            // keeps initializer order, so index 0 holds the text for 98984 and index 40 the text
            // for 99358.
            set_sizes.Add(StringTable.Get(98974), new List<string> { StringTable.Get(98984), StringTable.Get(98992), StringTable.Get(99000), StringTable.Get(99008), StringTable.Get(99016), StringTable.Get(99024), StringTable.Get(99032), StringTable.Get(99040), StringTable.Get(99048), StringTable.Get(99056), StringTable.Get(99064), StringTable.Get(99072), StringTable.Get(99080), StringTable.Get(99088), StringTable.Get(99098), StringTable.Get(99108), StringTable.Get(99118), StringTable.Get(99128), StringTable.Get(99138), StringTable.Get(99148), StringTable.Get(99158), StringTable.Get(99168), StringTable.Get(99178), StringTable.Get(99188), StringTable.Get(99198), StringTable.Get(99208), StringTable.Get(99218), StringTable.Get(99228), StringTable.Get(99238), StringTable.Get(99248), StringTable.Get(99258), StringTable.Get(99268), StringTable.Get(99278), StringTable.Get(99288), StringTable.Get(99298), StringTable.Get(99308), StringTable.Get(99318), StringTable.Get(99328), StringTable.Get(99338), StringTable.Get(99348), StringTable.Get(99358) });
            // Second entry, with the same shape as the first: key id 99368 and 41 values. Fourteen
            // step by 8 from 99376, then twenty-seven step by 10 from 99490 up to 99750.
            set_sizes.Add(StringTable.Get(99368), new List<string> { StringTable.Get(99376), StringTable.Get(99384), StringTable.Get(99392), StringTable.Get(99400), StringTable.Get(99408), StringTable.Get(99416), StringTable.Get(99424), StringTable.Get(99432), StringTable.Get(99440), StringTable.Get(99448), StringTable.Get(99456), StringTable.Get(99464), StringTable.Get(99472), StringTable.Get(99480), StringTable.Get(99490), StringTable.Get(99500), StringTable.Get(99510), StringTable.Get(99520), StringTable.Get(99530), StringTable.Get(99540), StringTable.Get(99550), StringTable.Get(99560), StringTable.Get(99570), StringTable.Get(99580), StringTable.Get(99590), StringTable.Get(99600), StringTable.Get(99610), StringTable.Get(99620), StringTable.Get(99630), StringTable.Get(99640), StringTable.Get(99650), StringTable.Get(99660), StringTable.Get(99670), StringTable.Get(99680), StringTable.Get(99690), StringTable.Get(99700), StringTable.Get(99710), StringTable.Get(99720), StringTable.Get(99730), StringTable.Get(99740), StringTable.Get(99750) });
            // Third entry: key id 99760 and 45 values. Fourteen step by 8 from 99768, then
            // thirty-one step by 10 from 99882 up to 100182. Lists need not be the same length, so
            // readers must not assume a fixed count.
            set_sizes.Add(StringTable.Get(99760), new List<string> { StringTable.Get(99768), StringTable.Get(99776), StringTable.Get(99784), StringTable.Get(99792), StringTable.Get(99800), StringTable.Get(99808), StringTable.Get(99816), StringTable.Get(99824), StringTable.Get(99832), StringTable.Get(99840), StringTable.Get(99848), StringTable.Get(99856), StringTable.Get(99864), StringTable.Get(99872), StringTable.Get(99882), StringTable.Get(99892), StringTable.Get(99902), StringTable.Get(99912), StringTable.Get(99922), StringTable.Get(99932), StringTable.Get(99942), StringTable.Get(99952), StringTable.Get(99962), StringTable.Get(99972), StringTable.Get(99982), StringTable.Get(99992), StringTable.Get(100002), StringTable.Get(100012), StringTable.Get(100022), StringTable.Get(100032), StringTable.Get(100042), StringTable.Get(100052), StringTable.Get(100062), StringTable.Get(100072), StringTable.Get(100082), StringTable.Get(100092), StringTable.Get(100102), StringTable.Get(100112), StringTable.Get(100122), StringTable.Get(100132), StringTable.Get(100142), StringTable.Get(100152), StringTable.Get(100162), StringTable.Get(100172), StringTable.Get(100182) });
            // Fourth entry: key id 100192 and 45 values. Fourteen step by 8 from 100200, then
            // thirty-one step by 10 from 100314 up to 100614.
            set_sizes.Add(StringTable.Get(100192), new List<string> { StringTable.Get(100200), StringTable.Get(100208), StringTable.Get(100216), StringTable.Get(100224), StringTable.Get(100232), StringTable.Get(100240), StringTable.Get(100248), StringTable.Get(100256), StringTable.Get(100264), StringTable.Get(100272), StringTable.Get(100280), StringTable.Get(100288), StringTable.Get(100296), StringTable.Get(100304), StringTable.Get(100314), StringTable.Get(100324), StringTable.Get(100334), StringTable.Get(100344), StringTable.Get(100354), StringTable.Get(100364), StringTable.Get(100374), StringTable.Get(100384), StringTable.Get(100394), StringTable.Get(100404), StringTable.Get(100414), StringTable.Get(100424), StringTable.Get(100434), StringTable.Get(100444), StringTable.Get(100454), StringTable.Get(100464), StringTable.Get(100474), StringTable.Get(100484), StringTable.Get(100494), StringTable.Get(100504), StringTable.Get(100514), StringTable.Get(100524), StringTable.Get(100534), StringTable.Get(100544), StringTable.Get(100554), StringTable.Get(100564), StringTable.Get(100574), StringTable.Get(100584), StringTable.Get(100594), StringTable.Get(100604), StringTable.Get(100614) });
            // Fifth and largest entry: key id 100624 and 61 values. Fourteen step by 8 from
            // 100632, then forty-seven step by 10 from 100746 up to 101206. Its last index is 60.
            set_sizes.Add(StringTable.Get(100624), new List<string> { StringTable.Get(100632), StringTable.Get(100640), StringTable.Get(100648), StringTable.Get(100656), StringTable.Get(100664), StringTable.Get(100672), StringTable.Get(100680), StringTable.Get(100688), StringTable.Get(100696), StringTable.Get(100704), StringTable.Get(100712), StringTable.Get(100720), StringTable.Get(100728), StringTable.Get(100736), StringTable.Get(100746), StringTable.Get(100756), StringTable.Get(100766), StringTable.Get(100776), StringTable.Get(100786), StringTable.Get(100796), StringTable.Get(100806), StringTable.Get(100816), StringTable.Get(100826), StringTable.Get(100836), StringTable.Get(100846), StringTable.Get(100856), StringTable.Get(100866), StringTable.Get(100876), StringTable.Get(100886), StringTable.Get(100896), StringTable.Get(100906), StringTable.Get(100916), StringTable.Get(100926), StringTable.Get(100936), StringTable.Get(100946), StringTable.Get(100956), StringTable.Get(100966), StringTable.Get(100976), StringTable.Get(100986), StringTable.Get(100996), StringTable.Get(101006), StringTable.Get(101016), StringTable.Get(101026), StringTable.Get(101036), StringTable.Get(101046), StringTable.Get(101056), StringTable.Get(101066), StringTable.Get(101076), StringTable.Get(101086), StringTable.Get(101096), StringTable.Get(101106), StringTable.Get(101116), StringTable.Get(101126), StringTable.Get(101136), StringTable.Get(101146), StringTable.Get(101156), StringTable.Get(101166), StringTable.Get(101176), StringTable.Get(101186), StringTable.Get(101196), StringTable.Get(101206) });

            // The table returned holds five keys and 233 list items in all (41 + 41 + 45 + 45 +
            // 61).
            return set_sizes;
        }



    }



}
