/*
 * Supplies fixed lookup data: a two-column numeric curve indexed by step, and a triangular grid of
 * display texts read from the string table. Both arrays are built by static field initializers
 * when the type is first used, so each StringTable lookup in the grid runs once then, not on every
 * read. The Choice enum is declared alongside these tables, but nothing in this file reads it.
 */
using Records;
using Runtime;

namespace Tables
{
    class ValueTables
    {
        /// <summary>
        /// Which of the three range thresholds a decision uses (HandRecord.Cards): the first is
        /// the default.
        /// </summary>
        internal enum Choice
        {
            Primary,
            Secondary,
            Blended
        }

        /// <summary>
        /// Twenty-two rows of two values. Row 0 is all zero, and both columns rise with the row
        /// index. The first column grows almost linearly, by about 0.021 per row, while the second
        /// column's steps shrink from 0.043 down to 0.024. So row 10 gives 0.213 and 0.384, and row
        /// 21 gives 0.447 and 0.699. Any row above 21 throws IndexOutOfRangeException.
        /// </summary>
        public static float[,] CurveValues = {
            {0f, 0f},
            {0.021f, 0.043f},
            {0.043f, 0.084f},
            {0.064f, 0.125f},
            {0.085f, 0.165f},
            {0.106f, 0.204f},
            {0.128f, 0.241f},
            {0.149f, 0.278f},
            {0.17f, 0.315f},
            {0.192f, 0.35f},
            {0.213f, 0.384f},
            {0.234f, 0.417f},
            {0.255f, 0.45f},
            {0.277f, 0.481f},
            {0.298f, 0.512f},
            {0.319f, 0.541f},
            {0.34f, 0.57f},
            {0.362f, 0.598f},
            {0.383f, 0.624f},
            {0.404f, 0.65f},
            {0.426f, 0.675f},
            {0.447f, 0.699f},
        };

        /// <summary>
        /// Twelve rows of eleven columns forming a triangle. Rows 0 and 1 are empty. Row n, for n
        /// from 2 to 11, fills columns 0 through n-1 from StringTable, and its remaining columns
        /// stay empty strings. The row index therefore equals the number of filled entries, and
        /// only row 11 is full. Reading a column past n-1 returns an empty string rather than
        /// throwing.
        /// </summary>
        public static string[,] LabelTexts = {
            {"", "", "", "", "", "", "", "", "", "", ""},
            {"", "", "", "", "", "", "", "", "", "", ""},
            {StringTable.Get(0x4864), StringTable.Get(0x486C), "", "", "", "", "", "", "", "", ""},
            {StringTable.Get(0x4874), StringTable.Get(0x487E), StringTable.Get(0x4886), "", "", "", "", "", "", "", ""},
            {StringTable.Get(0x488E), StringTable.Get(0x4896), StringTable.Get(0x48A0), StringTable.Get(0x48A8), "", "", "", "", "", "", ""},
            {StringTable.Get(0x48B0), StringTable.Get(0x48B8), StringTable.Get(0x48C0), StringTable.Get(0x48CA), StringTable.Get(0x48D2), "", "", "", "", "", ""},
            {StringTable.Get(0x48DA), StringTable.Get(0x48E4), StringTable.Get(0x48EC), StringTable.Get(0x48F4), StringTable.Get(0x48FE), StringTable.Get(0x4906), "", "", "", "", ""},
            {StringTable.Get(0x490E), StringTable.Get(0x4918), StringTable.Get(0x4920), StringTable.Get(0x4928), StringTable.Get(0x4930), StringTable.Get(0x493A), StringTable.Get(0x4942), "", "", "", ""},
            {StringTable.Get(0x494A), StringTable.Get(0x4954), StringTable.Get(0x495C), StringTable.Get(0x4964), StringTable.Get(0x496C), StringTable.Get(0x4974), StringTable.Get(0x497E), StringTable.Get(0x4986), "", "", ""},
            {StringTable.Get(0x498E), StringTable.Get(0x4998), StringTable.Get(0x49A0), StringTable.Get(0x49A8), StringTable.Get(0x49B0), StringTable.Get(0x49B8), StringTable.Get(0x49C0), StringTable.Get(0x49CA), StringTable.Get(0x49D2), "", ""},
            {StringTable.Get(0x49DA), StringTable.Get(0x49E4), StringTable.Get(0x49EC), StringTable.Get(0x49F4), StringTable.Get(0x49FC), StringTable.Get(0x4A04), StringTable.Get(0x4A0C), StringTable.Get(0x4A14), StringTable.Get(0x4A1E), StringTable.Get(0x4A26), ""},
            {StringTable.Get(0x4A2E), StringTable.Get(0x4A38), StringTable.Get(0x4A40), StringTable.Get(0x4A48), StringTable.Get(0x4A50), StringTable.Get(0x4A58), StringTable.Get(0x4A60), StringTable.Get(0x4A68), StringTable.Get(0x4A70), StringTable.Get(0x4A7A), StringTable.Get(0x4A82)}
        };
    }
}
