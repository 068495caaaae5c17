using System.Collections.Generic;
using System.Runtime.CompilerServices;
using JaldaVio;

namespace App.Lookups
{
    internal partial class DpiLabelForm : FrmDPI
    {
        /// <summary>
        /// Inlining is turned off, so this method always runs as its own call and never merges into
        /// a caller. Keep the attribute if the method is moved or split, so that behaviour stays
        /// the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Collections.Hashtable BuildLookupTable()
        {
            // The table is built fresh on every call, with new lists each time. The caller owns
            // the result, and changes to it do not affect later calls. Hashtable is not generic,
            // so readers get each value as object and must cast it back to List<string>. Reading a
            // key that is not present returns null rather than throwing, so a lookup for an
            // unknown key has to check for null before using the list.
            System.Collections.Hashtable table = new System.Collections.Hashtable();
            // Hashtable.Add throws ArgumentException when a key is already present, and
            // ArgumentNullException when the key is null. If any two of the eight key lookups
            // resolve to the same text, or one resolves to null, the whole build fails at that
            // Add. Keys compare with the default string equality, which is case-sensitive and
            // ordinal. Two keys that differ only in case therefore count as two separate entries.
            // The entries inside a list are not checked against each other, so a repeated entry
            // stays in the list twice.
            table.Add(StringTable.YRbBRh3si7(289732), new List<string>() {
			StringTable.YRbBRh3si7(289742),StringTable.YRbBRh3si7(289750),StringTable.YRbBRh3si7(289758),StringTable.YRbBRh3si7(289766),StringTable.YRbBRh3si7(289774),StringTable.YRbBRh3si7(289782),StringTable.YRbBRh3si7(289790),StringTable.YRbBRh3si7(289798),StringTable.YRbBRh3si7(289806),StringTable.YRbBRh3si7(289814),
			StringTable.YRbBRh3si7(289822),StringTable.YRbBRh3si7(289830),StringTable.YRbBRh3si7(289838),StringTable.YRbBRh3si7(289846),StringTable.YRbBRh3si7(289856),StringTable.YRbBRh3si7(289866),StringTable.YRbBRh3si7(289876),StringTable.YRbBRh3si7(289886),StringTable.YRbBRh3si7(289896),StringTable.YRbBRh3si7(289906),
			StringTable.YRbBRh3si7(289916),StringTable.YRbBRh3si7(289926),StringTable.YRbBRh3si7(289936),StringTable.YRbBRh3si7(289946),StringTable.YRbBRh3si7(289956),StringTable.YRbBRh3si7(289966),StringTable.YRbBRh3si7(289976),StringTable.YRbBRh3si7(289986),StringTable.YRbBRh3si7(289996),StringTable.YRbBRh3si7(290006),
			StringTable.YRbBRh3si7(290016),StringTable.YRbBRh3si7(290026),StringTable.YRbBRh3si7(290036),StringTable.YRbBRh3si7(290046),StringTable.YRbBRh3si7(290056),StringTable.YRbBRh3si7(290066),StringTable.YRbBRh3si7(290076),StringTable.YRbBRh3si7(290086),StringTable.YRbBRh3si7(290096),StringTable.YRbBRh3si7(290106),
			StringTable.YRbBRh3si7(290116)});
            // Like every key here, this one is resolved through StringTable at build time. Its
            // text is never written in this file. Changing the numeric argument changes both the
            // key and which entries a lookup by that text will find.
            table.Add(StringTable.YRbBRh3si7(290126), new List<string>() {
			StringTable.YRbBRh3si7(290134),StringTable.YRbBRh3si7(290142),StringTable.YRbBRh3si7(290150),StringTable.YRbBRh3si7(290158),StringTable.YRbBRh3si7(290166),StringTable.YRbBRh3si7(290174),StringTable.YRbBRh3si7(290182),StringTable.YRbBRh3si7(290190),StringTable.YRbBRh3si7(290198),StringTable.YRbBRh3si7(290206),StringTable.YRbBRh3si7(290214),
			StringTable.YRbBRh3si7(290222),StringTable.YRbBRh3si7(290230),StringTable.YRbBRh3si7(290238),StringTable.YRbBRh3si7(290248),StringTable.YRbBRh3si7(290258),StringTable.YRbBRh3si7(290268),StringTable.YRbBRh3si7(290278),StringTable.YRbBRh3si7(290288),StringTable.YRbBRh3si7(290298),StringTable.YRbBRh3si7(290308),
			StringTable.YRbBRh3si7(290318),StringTable.YRbBRh3si7(290328),StringTable.YRbBRh3si7(290338),StringTable.YRbBRh3si7(290348),StringTable.YRbBRh3si7(290358),StringTable.YRbBRh3si7(290368),StringTable.YRbBRh3si7(290378),StringTable.YRbBRh3si7(290388),StringTable.YRbBRh3si7(290398),StringTable.YRbBRh3si7(290408),
			StringTable.YRbBRh3si7(290418),StringTable.YRbBRh3si7(290428),StringTable.YRbBRh3si7(290438),StringTable.YRbBRh3si7(290448),StringTable.YRbBRh3si7(290458),StringTable.YRbBRh3si7(290468),StringTable.YRbBRh3si7(290478),StringTable.YRbBRh3si7(290488),StringTable.YRbBRh3si7(290498),
			StringTable.YRbBRh3si7(290508)});
            // The order of the Add calls does not matter for lookups. Hashtable does not keep
            // insertion order, so enumerating the table can yield these eight pairs in any order.
            // Code that shows the keys in a fixed order must sort or list them itself.
            table.Add(StringTable.YRbBRh3si7(290518), new List<string>() {
			StringTable.YRbBRh3si7(290526),StringTable.YRbBRh3si7(290534),StringTable.YRbBRh3si7(290542),StringTable.YRbBRh3si7(290550),StringTable.YRbBRh3si7(290558),StringTable.YRbBRh3si7(290566),StringTable.YRbBRh3si7(290574),StringTable.YRbBRh3si7(290582),StringTable.YRbBRh3si7(290590),StringTable.YRbBRh3si7(290598),StringTable.YRbBRh3si7(290606),
			StringTable.YRbBRh3si7(290614),StringTable.YRbBRh3si7(290622),StringTable.YRbBRh3si7(290630),StringTable.YRbBRh3si7(290640),StringTable.YRbBRh3si7(290650),StringTable.YRbBRh3si7(290660),StringTable.YRbBRh3si7(290670),StringTable.YRbBRh3si7(290680),StringTable.YRbBRh3si7(290690),StringTable.YRbBRh3si7(290700),
			StringTable.YRbBRh3si7(290710),StringTable.YRbBRh3si7(290720),StringTable.YRbBRh3si7(290730),StringTable.YRbBRh3si7(290740),StringTable.YRbBRh3si7(290750),StringTable.YRbBRh3si7(290760),StringTable.YRbBRh3si7(290770),StringTable.YRbBRh3si7(290780),StringTable.YRbBRh3si7(290790),StringTable.YRbBRh3si7(290800),
			StringTable.YRbBRh3si7(290810),StringTable.YRbBRh3si7(290820),StringTable.YRbBRh3si7(290830),StringTable.YRbBRh3si7(290840),StringTable.YRbBRh3si7(290850),StringTable.YRbBRh3si7(290860),StringTable.YRbBRh3si7(290870),StringTable.YRbBRh3si7(290880),StringTable.YRbBRh3si7(290890),StringTable.YRbBRh3si7(290900),
			StringTable.YRbBRh3si7(290910),StringTable.YRbBRh3si7(290920),StringTable.YRbBRh3si7(290930),StringTable.YRbBRh3si7(290940),StringTable.YRbBRh3si7(290950),StringTable.YRbBRh3si7(290960),StringTable.YRbBRh3si7(290970),StringTable.YRbBRh3si7(290980),StringTable.YRbBRh3si7(290990),StringTable.YRbBRh3si7(291000),
			StringTable.YRbBRh3si7(291010),StringTable.YRbBRh3si7(291020),StringTable.YRbBRh3si7(291030),StringTable.YRbBRh3si7(291040),StringTable.YRbBRh3si7(291050),StringTable.YRbBRh3si7(291060),StringTable.YRbBRh3si7(291070),StringTable.YRbBRh3si7(291080),
			StringTable.YRbBRh3si7(291090)});
            // The entries in each list keep the order written here, because List<string> preserves
            // insertion order. A screen that shows them as given will show them in exactly this
            // sequence.
            table.Add(StringTable.YRbBRh3si7(291100), new List<string>() {
			StringTable.YRbBRh3si7(291108),StringTable.YRbBRh3si7(291116),StringTable.YRbBRh3si7(291124),StringTable.YRbBRh3si7(291132),StringTable.YRbBRh3si7(291140),StringTable.YRbBRh3si7(291148),StringTable.YRbBRh3si7(291156),StringTable.YRbBRh3si7(291164),StringTable.YRbBRh3si7(291172),StringTable.YRbBRh3si7(291180),StringTable.YRbBRh3si7(291188),
			StringTable.YRbBRh3si7(291196),StringTable.YRbBRh3si7(291204),StringTable.YRbBRh3si7(291212),StringTable.YRbBRh3si7(291222),StringTable.YRbBRh3si7(291232),StringTable.YRbBRh3si7(291242),StringTable.YRbBRh3si7(291252),StringTable.YRbBRh3si7(291262),StringTable.YRbBRh3si7(291272),StringTable.YRbBRh3si7(291282),
			StringTable.YRbBRh3si7(291292),StringTable.YRbBRh3si7(291302),StringTable.YRbBRh3si7(291312),StringTable.YRbBRh3si7(291322),StringTable.YRbBRh3si7(291332),StringTable.YRbBRh3si7(291342),StringTable.YRbBRh3si7(291352),StringTable.YRbBRh3si7(291362),StringTable.YRbBRh3si7(291372),StringTable.YRbBRh3si7(291382),
			StringTable.YRbBRh3si7(291392),StringTable.YRbBRh3si7(291402),StringTable.YRbBRh3si7(291412),StringTable.YRbBRh3si7(291422),StringTable.YRbBRh3si7(291432),StringTable.YRbBRh3si7(291442),StringTable.YRbBRh3si7(291452),StringTable.YRbBRh3si7(291462),StringTable.YRbBRh3si7(291472),StringTable.YRbBRh3si7(291482),
			StringTable.YRbBRh3si7(291492),StringTable.YRbBRh3si7(291502),StringTable.YRbBRh3si7(291512),StringTable.YRbBRh3si7(291522),StringTable.YRbBRh3si7(291532),StringTable.YRbBRh3si7(291542),StringTable.YRbBRh3si7(291552),StringTable.YRbBRh3si7(291562),StringTable.YRbBRh3si7(291572),StringTable.YRbBRh3si7(291582),
			StringTable.YRbBRh3si7(291592),StringTable.YRbBRh3si7(291602),StringTable.YRbBRh3si7(291612),StringTable.YRbBRh3si7(291622),StringTable.YRbBRh3si7(291632),StringTable.YRbBRh3si7(291642),StringTable.YRbBRh3si7(291652),StringTable.YRbBRh3si7(291662),StringTable.YRbBRh3si7(291672)});
            // The lists differ in length and are not padded to match. Code that indexes into one
            // list with a position taken from another can go past the end of the shorter list.
            table.Add(StringTable.YRbBRh3si7(291682), new List<string>() {
			StringTable.YRbBRh3si7(291690),StringTable.YRbBRh3si7(291698),StringTable.YRbBRh3si7(291706),StringTable.YRbBRh3si7(291714),StringTable.YRbBRh3si7(291722),StringTable.YRbBRh3si7(291730),StringTable.YRbBRh3si7(291738),StringTable.YRbBRh3si7(291746),StringTable.YRbBRh3si7(291754),StringTable.YRbBRh3si7(291762),StringTable.YRbBRh3si7(291770),
			StringTable.YRbBRh3si7(291778),StringTable.YRbBRh3si7(291786),StringTable.YRbBRh3si7(291794),StringTable.YRbBRh3si7(291804),StringTable.YRbBRh3si7(291814),StringTable.YRbBRh3si7(291824),StringTable.YRbBRh3si7(291834),StringTable.YRbBRh3si7(291844),StringTable.YRbBRh3si7(291854),StringTable.YRbBRh3si7(291864),
			StringTable.YRbBRh3si7(291874),StringTable.YRbBRh3si7(291884),StringTable.YRbBRh3si7(291894),StringTable.YRbBRh3si7(291904),StringTable.YRbBRh3si7(291914),StringTable.YRbBRh3si7(291924),StringTable.YRbBRh3si7(291934),StringTable.YRbBRh3si7(291944),StringTable.YRbBRh3si7(291954),StringTable.YRbBRh3si7(291964),
			StringTable.YRbBRh3si7(291974),StringTable.YRbBRh3si7(291984),StringTable.YRbBRh3si7(291994),StringTable.YRbBRh3si7(292004),StringTable.YRbBRh3si7(292014),StringTable.YRbBRh3si7(292024),StringTable.YRbBRh3si7(292034),StringTable.YRbBRh3si7(292044),StringTable.YRbBRh3si7(292054),StringTable.YRbBRh3si7(292064),
			StringTable.YRbBRh3si7(292074),StringTable.YRbBRh3si7(292084),StringTable.YRbBRh3si7(292094),StringTable.YRbBRh3si7(292104),StringTable.YRbBRh3si7(292114),StringTable.YRbBRh3si7(292124),StringTable.YRbBRh3si7(292134),StringTable.YRbBRh3si7(292144),StringTable.YRbBRh3si7(292154),StringTable.YRbBRh3si7(292164),
			StringTable.YRbBRh3si7(292174),StringTable.YRbBRh3si7(292184),StringTable.YRbBRh3si7(292194),StringTable.YRbBRh3si7(292204),StringTable.YRbBRh3si7(292214),StringTable.YRbBRh3si7(292224),StringTable.YRbBRh3si7(292234),StringTable.YRbBRh3si7(292244),StringTable.YRbBRh3si7(292254),StringTable.YRbBRh3si7(292264),
			StringTable.YRbBRh3si7(292274),StringTable.YRbBRh3si7(292284)});
            // Each value is a separate List instance, and no two keys share a list. Adding to or
            // removing from the list under one key leaves the lists under the other seven keys
            // unchanged.
            table.Add(StringTable.YRbBRh3si7(292294), new List<string>() {
			StringTable.YRbBRh3si7(292304),StringTable.YRbBRh3si7(292312),StringTable.YRbBRh3si7(292320),StringTable.YRbBRh3si7(292328),StringTable.YRbBRh3si7(292336),StringTable.YRbBRh3si7(292344),StringTable.YRbBRh3si7(292352),StringTable.YRbBRh3si7(292360),StringTable.YRbBRh3si7(292368),StringTable.YRbBRh3si7(292376),StringTable.YRbBRh3si7(292384),
			StringTable.YRbBRh3si7(292392),StringTable.YRbBRh3si7(292400),StringTable.YRbBRh3si7(292408),StringTable.YRbBRh3si7(292418),StringTable.YRbBRh3si7(292428),StringTable.YRbBRh3si7(292438),StringTable.YRbBRh3si7(292448),StringTable.YRbBRh3si7(292458),StringTable.YRbBRh3si7(292468),StringTable.YRbBRh3si7(292478),
			StringTable.YRbBRh3si7(292488),StringTable.YRbBRh3si7(292498),StringTable.YRbBRh3si7(292508),StringTable.YRbBRh3si7(292518),StringTable.YRbBRh3si7(292528),StringTable.YRbBRh3si7(292538),StringTable.YRbBRh3si7(292548),StringTable.YRbBRh3si7(292558),StringTable.YRbBRh3si7(292568),StringTable.YRbBRh3si7(292578),
			StringTable.YRbBRh3si7(292588),StringTable.YRbBRh3si7(292598),StringTable.YRbBRh3si7(292608),StringTable.YRbBRh3si7(292618),StringTable.YRbBRh3si7(292628),StringTable.YRbBRh3si7(292638),StringTable.YRbBRh3si7(292648),StringTable.YRbBRh3si7(292658),StringTable.YRbBRh3si7(292668),StringTable.YRbBRh3si7(292678),
			StringTable.YRbBRh3si7(292688),StringTable.YRbBRh3si7(292698),StringTable.YRbBRh3si7(292708),StringTable.YRbBRh3si7(292718),StringTable.YRbBRh3si7(292728),StringTable.YRbBRh3si7(292738),StringTable.YRbBRh3si7(292748),StringTable.YRbBRh3si7(292758),StringTable.YRbBRh3si7(292768),StringTable.YRbBRh3si7(292778),
			StringTable.YRbBRh3si7(292788),StringTable.YRbBRh3si7(292798),StringTable.YRbBRh3si7(292808),StringTable.YRbBRh3si7(292818),StringTable.YRbBRh3si7(292828),StringTable.YRbBRh3si7(292838),StringTable.YRbBRh3si7(292848),StringTable.YRbBRh3si7(292858),StringTable.YRbBRh3si7(292868),StringTable.YRbBRh3si7(292878),
			StringTable.YRbBRh3si7(292888),StringTable.YRbBRh3si7(292898),StringTable.YRbBRh3si7(292908),StringTable.YRbBRh3si7(292918),StringTable.YRbBRh3si7(292928),StringTable.YRbBRh3si7(292938),StringTable.YRbBRh3si7(292948),StringTable.YRbBRh3si7(292958),StringTable.YRbBRh3si7(292968),StringTable.YRbBRh3si7(292978),
			StringTable.YRbBRh3si7(292988)});
            // An entry that StringTable resolves to null is still stored in the list, because the
            // collection initializer does not filter its items. Consumers that format or compare
            // entries should allow for that.
            table.Add(StringTable.YRbBRh3si7(292998), new List<string>() {
			StringTable.YRbBRh3si7(293006),StringTable.YRbBRh3si7(293014),StringTable.YRbBRh3si7(293022),StringTable.YRbBRh3si7(293030),StringTable.YRbBRh3si7(293038),StringTable.YRbBRh3si7(293046),StringTable.YRbBRh3si7(293054),StringTable.YRbBRh3si7(293062),StringTable.YRbBRh3si7(293070),StringTable.YRbBRh3si7(293078),StringTable.YRbBRh3si7(293086),
			StringTable.YRbBRh3si7(293094),StringTable.YRbBRh3si7(293102),StringTable.YRbBRh3si7(293110),StringTable.YRbBRh3si7(293120),StringTable.YRbBRh3si7(293130),StringTable.YRbBRh3si7(293140),StringTable.YRbBRh3si7(293150),StringTable.YRbBRh3si7(293160),StringTable.YRbBRh3si7(293170),StringTable.YRbBRh3si7(293180),
			StringTable.YRbBRh3si7(293190),StringTable.YRbBRh3si7(293200),StringTable.YRbBRh3si7(293210),StringTable.YRbBRh3si7(293220),StringTable.YRbBRh3si7(293230),StringTable.YRbBRh3si7(293240),StringTable.YRbBRh3si7(293250),StringTable.YRbBRh3si7(293260),StringTable.YRbBRh3si7(293270),StringTable.YRbBRh3si7(293280),
			StringTable.YRbBRh3si7(293290),StringTable.YRbBRh3si7(293300),StringTable.YRbBRh3si7(293310),StringTable.YRbBRh3si7(293320),StringTable.YRbBRh3si7(293330),StringTable.YRbBRh3si7(293340),StringTable.YRbBRh3si7(293350),StringTable.YRbBRh3si7(293360),StringTable.YRbBRh3si7(293370),StringTable.YRbBRh3si7(293380),
			StringTable.YRbBRh3si7(293390),StringTable.YRbBRh3si7(293400),StringTable.YRbBRh3si7(293410),StringTable.YRbBRh3si7(293420),StringTable.YRbBRh3si7(293430),StringTable.YRbBRh3si7(293440),StringTable.YRbBRh3si7(293450),StringTable.YRbBRh3si7(293460),StringTable.YRbBRh3si7(293470),StringTable.YRbBRh3si7(293480),
			StringTable.YRbBRh3si7(293490),StringTable.YRbBRh3si7(293500),StringTable.YRbBRh3si7(293510),StringTable.YRbBRh3si7(293520),StringTable.YRbBRh3si7(293530),StringTable.YRbBRh3si7(293540),StringTable.YRbBRh3si7(293550),StringTable.YRbBRh3si7(293560),StringTable.YRbBRh3si7(293570),StringTable.YRbBRh3si7(293580),
			StringTable.YRbBRh3si7(293590),StringTable.YRbBRh3si7(293600),StringTable.YRbBRh3si7(293610),StringTable.YRbBRh3si7(293620),StringTable.YRbBRh3si7(293630),StringTable.YRbBRh3si7(293640),StringTable.YRbBRh3si7(293650),StringTable.YRbBRh3si7(293660),StringTable.YRbBRh3si7(293670),StringTable.YRbBRh3si7(293680),
			StringTable.YRbBRh3si7(293690),StringTable.YRbBRh3si7(293700),StringTable.YRbBRh3si7(293710),StringTable.YRbBRh3si7(293720),StringTable.YRbBRh3si7(293730)});
            // This is the last of the eight keys. Adding a ninth means another Add call with a key
            // that differs from all eight. Otherwise the build throws before the table is
            // returned.
            table.Add(StringTable.YRbBRh3si7(293740), new List<string>() {
			StringTable.YRbBRh3si7(293748),StringTable.YRbBRh3si7(293756),StringTable.YRbBRh3si7(293764),StringTable.YRbBRh3si7(293772),StringTable.YRbBRh3si7(293780),StringTable.YRbBRh3si7(293788),StringTable.YRbBRh3si7(293796),StringTable.YRbBRh3si7(293804),StringTable.YRbBRh3si7(293812),StringTable.YRbBRh3si7(293820),StringTable.YRbBRh3si7(293828),
			StringTable.YRbBRh3si7(293836),StringTable.YRbBRh3si7(293844),StringTable.YRbBRh3si7(293852),StringTable.YRbBRh3si7(293862),StringTable.YRbBRh3si7(293872),StringTable.YRbBRh3si7(293882),StringTable.YRbBRh3si7(293892),StringTable.YRbBRh3si7(293902),StringTable.YRbBRh3si7(293912),StringTable.YRbBRh3si7(293922),StringTable.YRbBRh3si7(293932),
			StringTable.YRbBRh3si7(293942),StringTable.YRbBRh3si7(293952),StringTable.YRbBRh3si7(293962),StringTable.YRbBRh3si7(293972),StringTable.YRbBRh3si7(293982),StringTable.YRbBRh3si7(293992),StringTable.YRbBRh3si7(294002),StringTable.YRbBRh3si7(294012),StringTable.YRbBRh3si7(294022),StringTable.YRbBRh3si7(294032),
			StringTable.YRbBRh3si7(294042),StringTable.YRbBRh3si7(294052),StringTable.YRbBRh3si7(294062),StringTable.YRbBRh3si7(294072),StringTable.YRbBRh3si7(294082),StringTable.YRbBRh3si7(294092),StringTable.YRbBRh3si7(294102),StringTable.YRbBRh3si7(294112),StringTable.YRbBRh3si7(294122),StringTable.YRbBRh3si7(294132),
			StringTable.YRbBRh3si7(294142),StringTable.YRbBRh3si7(294152),StringTable.YRbBRh3si7(294162),StringTable.YRbBRh3si7(294172),StringTable.YRbBRh3si7(294182),StringTable.YRbBRh3si7(294192),StringTable.YRbBRh3si7(294202),StringTable.YRbBRh3si7(294212),StringTable.YRbBRh3si7(294222),StringTable.YRbBRh3si7(294232),
			StringTable.YRbBRh3si7(294242),StringTable.YRbBRh3si7(294252),StringTable.YRbBRh3si7(294262),StringTable.YRbBRh3si7(294272),StringTable.YRbBRh3si7(294282),StringTable.YRbBRh3si7(294292),StringTable.YRbBRh3si7(294302),StringTable.YRbBRh3si7(294312),StringTable.YRbBRh3si7(294322),StringTable.YRbBRh3si7(294332),
			StringTable.YRbBRh3si7(294342),StringTable.YRbBRh3si7(294352),StringTable.YRbBRh3si7(294362),StringTable.YRbBRh3si7(294372),StringTable.YRbBRh3si7(294382),StringTable.YRbBRh3si7(294392),StringTable.YRbBRh3si7(294402),StringTable.YRbBRh3si7(294412),StringTable.YRbBRh3si7(294422),StringTable.YRbBRh3si7(294432),
			StringTable.YRbBRh3si7(294442),StringTable.YRbBRh3si7(294452),StringTable.YRbBRh3si7(294462),StringTable.YRbBRh3si7(294472)});
            // The table is returned fully filled. No entries are added after this point, so a
            // caller that gets a table back can count on all eight keys being present.
            return table;
        }
    }
}
