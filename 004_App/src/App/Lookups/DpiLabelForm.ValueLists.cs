/*
 * Builds a new table of five named string lists for DpiLabelForm. Each key and every list entry is
 * fetched by numeric id from StringTable.Get rather than written inline. BuildValueLists creates
 * the Hashtable, adds one key and its List<string> per block, and returns the table. Nothing is
 * stored in a field, so each call repeats every lookup and returns new lists that the caller can
 * change without affecting later calls. The Hashtable is non-generic, so a value read back comes
 * out typed as object and must be cast to List<string> before list members can be used.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;

using JaldaVio;

namespace App.Lookups
{
    internal partial class DpiLabelForm : FrmDPI
    {
        /// <summary>
        /// NoInlining tells the JIT never to inline this method into its callers, so it always runs
        /// as its own stack frame; it has no effect on the table that is built or returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Hashtable BuildValueLists()
        {
            // Hashtable does not keep insertion order, so enumerating its keys may not give the
            // five lists in the order they are added below. Callers should look lists up by key.
            // Inside each list, entries keep the order of the array they are built from.
            Hashtable lists = new Hashtable();
            // Hashtable.Add throws ArgumentException when the key is already present. If two key
            // ids below resolved to equal strings, the method would throw at the later Add and
            // return no table at all. This first list is built from 41 looked-up strings: ten rows
            // of four plus one on the last row.
            lists.Add(StringTable.Get(287490), new List<string>(new string[]{
                StringTable.Get(287500), StringTable.Get(287508), StringTable.Get(287516), StringTable.Get(287524),
                StringTable.Get(287532), StringTable.Get(287540), StringTable.Get(287548), StringTable.Get(287556),
                StringTable.Get(287564), StringTable.Get(287572), StringTable.Get(287580), StringTable.Get(287588),
                StringTable.Get(287596), StringTable.Get(287604), StringTable.Get(287614), StringTable.Get(287624),
                StringTable.Get(287634), StringTable.Get(287644), StringTable.Get(287654), StringTable.Get(287664),
                StringTable.Get(287674), StringTable.Get(287684), StringTable.Get(287694), StringTable.Get(287704),
                StringTable.Get(287714), StringTable.Get(287724), StringTable.Get(287734), StringTable.Get(287744),
                StringTable.Get(287754), StringTable.Get(287764), StringTable.Get(287774), StringTable.Get(287784),
                StringTable.Get(287794), StringTable.Get(287804), StringTable.Get(287814), StringTable.Get(287824),
                StringTable.Get(287834), StringTable.Get(287844), StringTable.Get(287854), StringTable.Get(287864),
                StringTable.Get(287874)}
				));
            // Same shape as the previous block, with its own key. It also holds 41 entries, laid
            // out as ten rows of four followed by a single entry.
            lists.Add(StringTable.Get(287884), new List<string>(new string[]{
                StringTable.Get(287892), StringTable.Get(287900), StringTable.Get(287908), StringTable.Get(287916),
                StringTable.Get(287924), StringTable.Get(287932), StringTable.Get(287940), StringTable.Get(287948),
                StringTable.Get(287956), StringTable.Get(287964), StringTable.Get(287972), StringTable.Get(287980),
                StringTable.Get(287988), StringTable.Get(287996), StringTable.Get(288006), StringTable.Get(288016),
                StringTable.Get(288026), StringTable.Get(288036), StringTable.Get(288046), StringTable.Get(288056),
                StringTable.Get(288066), StringTable.Get(288076), StringTable.Get(288086), StringTable.Get(288096),
                StringTable.Get(288106), StringTable.Get(288116), StringTable.Get(288126), StringTable.Get(288136),
                StringTable.Get(288146), StringTable.Get(288156), StringTable.Get(288166), StringTable.Get(288176),
                StringTable.Get(288186), StringTable.Get(288196), StringTable.Get(288206), StringTable.Get(288216),
                StringTable.Get(288226), StringTable.Get(288236), StringTable.Get(288246), StringTable.Get(288256),
                StringTable.Get(288266)}
				));
            // This list is longer than the first two, with 45 entries: ten rows of four followed
            // by a final row of five. Entry ids continue in rising order from where the previous
            // block stopped.
            lists.Add(StringTable.Get(288276), new List<string>(new string[]{
                StringTable.Get(288284), StringTable.Get(288292), StringTable.Get(288300), StringTable.Get(288308),
                StringTable.Get(288316), StringTable.Get(288324), StringTable.Get(288332), StringTable.Get(288340),
                StringTable.Get(288348), StringTable.Get(288356), StringTable.Get(288364), StringTable.Get(288372),
                StringTable.Get(288380), StringTable.Get(288388), StringTable.Get(288398), StringTable.Get(288408),
                StringTable.Get(288418), StringTable.Get(288428), StringTable.Get(288438), StringTable.Get(288448),
                StringTable.Get(288458), StringTable.Get(288468), StringTable.Get(288478), StringTable.Get(288488),
                StringTable.Get(288498), StringTable.Get(288508), StringTable.Get(288518), StringTable.Get(288528),
                StringTable.Get(288538), StringTable.Get(288548), StringTable.Get(288558), StringTable.Get(288568),
                StringTable.Get(288578), StringTable.Get(288588), StringTable.Get(288598), StringTable.Get(288608),
                StringTable.Get(288618), StringTable.Get(288628), StringTable.Get(288638), StringTable.Get(288648),
                StringTable.Get(288658), StringTable.Get(288668), StringTable.Get(288678), StringTable.Get(288688), StringTable.Get(288698)}
				));
            // This list also has 45 entries, laid out as ten rows of four and a last row of five.
            // Each entry becomes an element of the List<string> in the same order as the array.
            lists.Add(StringTable.Get(288708), new List<string>(new string[]{
                StringTable.Get(288716), StringTable.Get(288724), StringTable.Get(288732), StringTable.Get(288740),
                StringTable.Get(288748), StringTable.Get(288756), StringTable.Get(288764), StringTable.Get(288772),
                StringTable.Get(288780), StringTable.Get(288788), StringTable.Get(288796), StringTable.Get(288804),
                StringTable.Get(288812), StringTable.Get(288820), StringTable.Get(288830), StringTable.Get(288840),
                StringTable.Get(288850), StringTable.Get(288860), StringTable.Get(288870), StringTable.Get(288880),
                StringTable.Get(288890), StringTable.Get(288900), StringTable.Get(288910), StringTable.Get(288920),
                StringTable.Get(288930), StringTable.Get(288940), StringTable.Get(288950), StringTable.Get(288960),
                StringTable.Get(288970), StringTable.Get(288980), StringTable.Get(288990), StringTable.Get(289000),
                StringTable.Get(289010), StringTable.Get(289020), StringTable.Get(289030), StringTable.Get(289040),
                StringTable.Get(289050), StringTable.Get(289060), StringTable.Get(289070), StringTable.Get(289080),
                StringTable.Get(289090), StringTable.Get(289100), StringTable.Get(289110), StringTable.Get(289120), StringTable.Get(289130)}
				));
            // This is the largest list, with 61 entries: eleven rows of four (44), three rows of
            // five (15) and a final row of two. Each of the 61 entries costs one StringTable.Get
            // call every time the method runs.
            lists.Add(StringTable.Get(289140), new List<string>(new string[]{
                StringTable.Get(289148), StringTable.Get(289156), StringTable.Get(289164), StringTable.Get(289172),
                StringTable.Get(289180), StringTable.Get(289188), StringTable.Get(289196), StringTable.Get(289204),
                StringTable.Get(289212), StringTable.Get(289220), StringTable.Get(289228), StringTable.Get(289236),
                StringTable.Get(289244), StringTable.Get(289252), StringTable.Get(289262), StringTable.Get(289272),
                StringTable.Get(289282), StringTable.Get(289292), StringTable.Get(289302), StringTable.Get(289312),
                StringTable.Get(289322), StringTable.Get(289332), StringTable.Get(289342), StringTable.Get(289352),
                StringTable.Get(289362), StringTable.Get(289372), StringTable.Get(289382), StringTable.Get(289392),
                StringTable.Get(289402), StringTable.Get(289412), StringTable.Get(289422), StringTable.Get(289432),
                StringTable.Get(289442), StringTable.Get(289452), StringTable.Get(289462), StringTable.Get(289472),
                StringTable.Get(289482), StringTable.Get(289492), StringTable.Get(289502), StringTable.Get(289512),
                StringTable.Get(289522), StringTable.Get(289532), StringTable.Get(289542), StringTable.Get(289552),
                StringTable.Get(289562), StringTable.Get(289572), StringTable.Get(289582), StringTable.Get(289592), StringTable.Get(289602),
                StringTable.Get(289612), StringTable.Get(289622), StringTable.Get(289632), StringTable.Get(289642), StringTable.Get(289652),
                StringTable.Get(289662), StringTable.Get(289672), StringTable.Get(289682), StringTable.Get(289692), StringTable.Get(289702),
                StringTable.Get(289712), StringTable.Get(289722)}
				));
            // The caller receives the only reference to this table and its five lists, so any
            // change made to them stays local to that caller.
            return lists;
        }
    }
}
