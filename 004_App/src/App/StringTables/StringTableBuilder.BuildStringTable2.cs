/*
 * Builds a lookup that maps five strings to ordered lists of strings, with every key and every
 * list item fetched by passing an integer to StringTable.GetString. Each table.Add call gets its
 * key first and then builds its list, because C# evaluates call arguments left to right. So the
 * GetString calls run in the order they appear in the source. The finished Hashtable is handed
 * back to the caller, and nothing is kept in the builder between calls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace App.StringTables
{
    internal partial class StringTableBuilder
    {
        /// <summary>
        /// NoInlining keeps the JIT from folding this large body of calls into its caller, so it
        /// stays a separate frame on the stack. It also stays a separate unit of compilation.
        /// Removing the attribute does not change the table that is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Hashtable BuildStringTable2()
        {
            // A non-generic Hashtable holds keys and values as object, so a reader must cast each
            // value back to List<string>. Enumerating the table does not follow the order of the
            // Add calls below, so a caller that needs a fixed sequence must look keys up directly.
            Hashtable table = new Hashtable();

            // Hashtable.Add throws ArgumentException if the same key is already present, and
            // ArgumentNullException if the key is null. So the five GetString results used as keys
            // in this method must be distinct and non-null, or the whole build fails partway. This
            // first entry's list holds 41 items.
            table.Add(StringTable.GetString(249054), new List<string>
            {
                StringTable.GetString(249064), StringTable.GetString(249072), StringTable.GetString(249080), StringTable.GetString(249088),
                StringTable.GetString(249096), StringTable.GetString(249104), StringTable.GetString(249112), StringTable.GetString(249120),
                StringTable.GetString(249128), StringTable.GetString(249136), StringTable.GetString(249144), StringTable.GetString(249152),
                StringTable.GetString(249160), StringTable.GetString(249168), StringTable.GetString(249178), StringTable.GetString(249188),
                StringTable.GetString(249198), StringTable.GetString(249208), StringTable.GetString(249218), StringTable.GetString(249228),
                StringTable.GetString(249238), StringTable.GetString(249248), StringTable.GetString(249258), StringTable.GetString(249268),
                StringTable.GetString(249278), StringTable.GetString(249288), StringTable.GetString(249298), StringTable.GetString(249308),
                StringTable.GetString(249318), StringTable.GetString(249328), StringTable.GetString(249338), StringTable.GetString(249348),
                StringTable.GetString(249358), StringTable.GetString(249368), StringTable.GetString(249378), StringTable.GetString(249388),
                StringTable.GetString(249398), StringTable.GetString(249408), StringTable.GetString(249418), StringTable.GetString(249428),
                StringTable.GetString(249438)
            });

            // The second key maps to 41 items. A List<string> keeps its items in initializer
            // order, so the item at index 0 is the one from the first GetString call on the next
            // line. Any code that reads items by position depends on this ordering.
            table.Add(StringTable.GetString(249448), new List<string>
            {
                StringTable.GetString(249456), StringTable.GetString(249464), StringTable.GetString(249472), StringTable.GetString(249480),
                StringTable.GetString(249488), StringTable.GetString(249496), StringTable.GetString(249504), StringTable.GetString(249512),
                StringTable.GetString(249520), StringTable.GetString(249528), StringTable.GetString(249536), StringTable.GetString(249544),
                StringTable.GetString(249552), StringTable.GetString(249560), StringTable.GetString(249570), StringTable.GetString(249580),
                StringTable.GetString(249590), StringTable.GetString(249600), StringTable.GetString(249610), StringTable.GetString(249620),
                StringTable.GetString(249630), StringTable.GetString(249640), StringTable.GetString(249650), StringTable.GetString(249660),
                StringTable.GetString(249670), StringTable.GetString(249680), StringTable.GetString(249690), StringTable.GetString(249700),
                StringTable.GetString(249710), StringTable.GetString(249720), StringTable.GetString(249730), StringTable.GetString(249740),
                StringTable.GetString(249750), StringTable.GetString(249760), StringTable.GetString(249770), StringTable.GetString(249780),
                StringTable.GetString(249790), StringTable.GetString(249800), StringTable.GetString(249810), StringTable.GetString(249820),
                StringTable.GetString(249830)
            });

            // The third entry is longer, with 45 items. The lists may have different lengths, so
            // callers should use Count rather than assume a fixed size shared by every key.
            table.Add(StringTable.GetString(249840), new List<string>
            {
                StringTable.GetString(249848), StringTable.GetString(249856), StringTable.GetString(249864), StringTable.GetString(249872),
                StringTable.GetString(249880), StringTable.GetString(249888), StringTable.GetString(249896), StringTable.GetString(249904),
                StringTable.GetString(249912), StringTable.GetString(249920), StringTable.GetString(249928), StringTable.GetString(249936),
                StringTable.GetString(249944), StringTable.GetString(249952), StringTable.GetString(249962), StringTable.GetString(249972),
                StringTable.GetString(249982), StringTable.GetString(249992), StringTable.GetString(250002), StringTable.GetString(250012),
                StringTable.GetString(250022), StringTable.GetString(250032), StringTable.GetString(250042), StringTable.GetString(250052),
                StringTable.GetString(250062), StringTable.GetString(250072), StringTable.GetString(250082), StringTable.GetString(250092),
                StringTable.GetString(250102), StringTable.GetString(250112), StringTable.GetString(250122), StringTable.GetString(250132),
                StringTable.GetString(250142), StringTable.GetString(250152), StringTable.GetString(250162), StringTable.GetString(250172),
                StringTable.GetString(250182), StringTable.GetString(250192), StringTable.GetString(250202), StringTable.GetString(250212),
                StringTable.GetString(250222), StringTable.GetString(250232), StringTable.GetString(250242), StringTable.GetString(250252),
                StringTable.GetString(250262)
            });

            // The fourth entry also holds 45 items. Each list is a new instance made for this
            // entry alone, so changing one list has no effect on the others.
            table.Add(StringTable.GetString(250272), new List<string>
            {
                StringTable.GetString(250280), StringTable.GetString(250288), StringTable.GetString(250296), StringTable.GetString(250304),
                StringTable.GetString(250312), StringTable.GetString(250320), StringTable.GetString(250328), StringTable.GetString(250336),
                StringTable.GetString(250344), StringTable.GetString(250352), StringTable.GetString(250360), StringTable.GetString(250368),
                StringTable.GetString(250376), StringTable.GetString(250384), StringTable.GetString(250394), StringTable.GetString(250404),
                StringTable.GetString(250414), StringTable.GetString(250424), StringTable.GetString(250434), StringTable.GetString(250444),
                StringTable.GetString(250454), StringTable.GetString(250464), StringTable.GetString(250474), StringTable.GetString(250484),
                StringTable.GetString(250494), StringTable.GetString(250504), StringTable.GetString(250514), StringTable.GetString(250524),
                StringTable.GetString(250534), StringTable.GetString(250544), StringTable.GetString(250554), StringTable.GetString(250564),
                StringTable.GetString(250574), StringTable.GetString(250584), StringTable.GetString(250594), StringTable.GetString(250604),
                StringTable.GetString(250614), StringTable.GetString(250624), StringTable.GetString(250634), StringTable.GetString(250644),
                StringTable.GetString(250654), StringTable.GetString(250664), StringTable.GetString(250674), StringTable.GetString(250684),
                StringTable.GetString(250694)
            });

            // The fifth and largest entry holds 61 items. If any GetString call throws, the
            // exception leaves this method before the return line, and the partly filled table is
            // never handed to the caller.
            table.Add(StringTable.GetString(250704), new List<string>
            {
                StringTable.GetString(250712), StringTable.GetString(250720), StringTable.GetString(250728), StringTable.GetString(250736),
                StringTable.GetString(250744), StringTable.GetString(250752), StringTable.GetString(250760), StringTable.GetString(250768),
                StringTable.GetString(250776), StringTable.GetString(250784), StringTable.GetString(250792), StringTable.GetString(250800),
                StringTable.GetString(250808), StringTable.GetString(250816), StringTable.GetString(250826), StringTable.GetString(250836),
                StringTable.GetString(250846), StringTable.GetString(250856), StringTable.GetString(250866), StringTable.GetString(250876),
                StringTable.GetString(250886), StringTable.GetString(250896), StringTable.GetString(250906), StringTable.GetString(250916),
                StringTable.GetString(250926), StringTable.GetString(250936), StringTable.GetString(250946), StringTable.GetString(250956),
                StringTable.GetString(250966), StringTable.GetString(250976), StringTable.GetString(250986), StringTable.GetString(250996),
                StringTable.GetString(251006), StringTable.GetString(251016), StringTable.GetString(251026), StringTable.GetString(251036),
                StringTable.GetString(251046), StringTable.GetString(251056), StringTable.GetString(251066), StringTable.GetString(251076),
                StringTable.GetString(251086), StringTable.GetString(251096), StringTable.GetString(251106), StringTable.GetString(251116),
                StringTable.GetString(251126), StringTable.GetString(251136), StringTable.GetString(251146), StringTable.GetString(251156),
                StringTable.GetString(251166), StringTable.GetString(251176), StringTable.GetString(251186), StringTable.GetString(251196),
                StringTable.GetString(251206), StringTable.GetString(251216), StringTable.GetString(251226), StringTable.GetString(251236),
                StringTable.GetString(251246), StringTable.GetString(251256), StringTable.GetString(251266), StringTable.GetString(251276),
                StringTable.GetString(251286)
            });

            // The caller receives the table with all five keys added. Each call to this method
            // builds a new Hashtable and new lists, so two results never share list instances.
            // Editing one result leaves any other result unchanged.
            return table;
        }
    }
}
