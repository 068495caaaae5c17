/*
 * Holds state for part of PathScorer: integer and string row lists, a row count, dirty and ready
 * flags, and a static debug switch shared by every instance.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Grids
{
        internal partial class PathScorer
        {
                private int rowCount;
                private List<List<int>> intRows;
                private List<List<int>> intGrid;
                private List<List<string>> textRows;
                internal static bool DebugMode;
                private bool isDirty;
                private bool isReady;

                /// <summary>
                /// NoInlining tells the JIT never to inline Trace, so each call stays a distinct
                /// method call.
                /// </summary>
                [MethodImplAttribute(MethodImplOptions.NoInlining)]
                private void Trace(string e) {
                }
        } /* class PathScorer */
}
/* namespace Grids */
