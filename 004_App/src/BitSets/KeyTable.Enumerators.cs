/*
 * Exposes the table as a sequence of 64-bit values and offers a static scan over CellCodec.Blocks
 * that keeps at most one matching value per block. GetEnumerator walks the owner's codePoints list
 * through ListValueEnumerator, while FirstOfEachCell returns a MaskEnumerator that serves as both
 * the sequence and its cursor. Both classes are hand-built state machines: an int state records
 * where MoveNext resumes, 1 means a value was just produced and -1 means finished. Reset is not
 * supported by either.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using HandCells;

namespace BitSets
{
    internal partial class KeyTable : global::System.Collections.Generic.IEnumerable<ulong>, global::System.Collections.IEnumerable
    {
        public IEnumerator<ulong> GetEnumerator()
        {
            // State 0 makes the first MoveNext fetch the enumerator of Owner.codePoints, so Owner
            // must be set before enumeration begins.
            return new ListValueEnumerator(0) { Owner = this };
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// For each cell, the first hand that holds every card of includeMask and none of excludeMask.
        /// </summary>
        public static IEnumerable<ulong> FirstOfEachCell(ulong includeMask, ulong excludeMask)
        {
            // State -2 marks an unstarted sequence; MoveNext on it returns false until
            // GetEnumerator copies the masks into a cursor.
            return new MaskEnumerator(-2) { IncludeMask = includeMask, ExcludeMask = excludeMask };
        }

        private sealed class MaskEnumerator :
            IEnumerable,
            IEnumerable<ulong>,
            IEnumerator<ulong>,
            IDisposable,
            IEnumerator
        {
            /// <summary>
            /// Values used: -2 sequence not yet enumerated, 0 ready to start, 1 suspended after a
            /// yield, -1 finished.
            /// </summary>
            private int state;

            private ulong current;

            /// <summary>
            /// Checked in GetEnumerator so only the creating thread may reuse this instance as its
            /// own cursor.
            /// </summary>
            private int initialThreadId;

            /// <summary>
            /// Together with dead, a copy of the public masks taken in GetEnumerator; MoveNext
            /// reads only these, so changing IncludeMask or ExcludeMask afterwards does not affect
            /// an existing cursor.
            /// </summary>
            private ulong shared;

            public ulong IncludeMask;

            private ulong dead;

            public ulong ExcludeMask;

            private ulong[][] blocks;

            private int blockIndex;

            private ulong[] currentBlock;

            private int valueIndex;

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public MaskEnumerator(int state)
            {
                this.state = state;
                this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IDisposable.Dispose()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            bool IEnumerator.MoveNext()
            {
                int num = this.state;
                switch (num)
                {
                    case 0:
                        this.state = -1;
                        // The Blocks array reference is read once at start, so reassigning
                        // CellCodec.Blocks later does not alter a running scan.
                        this.blocks = CellCodec.Blocks;
                        this.blockIndex = 0;
                        break;
                    // Resuming after a yield skips the rest of the current block, so each block
                    // yields at most its first match.
                    case 1:
                        this.state = -1;
                        this.currentBlock = null;
                        this.blockIndex++;
                        break;
                    // Covers -2 and -1, so an unstarted sequence or a finished cursor yields
                    // nothing.
                    default:
                        return false;
                }
                while (this.blockIndex < this.blocks.Length)
                {
                    ulong[] array = this.blocks[this.blockIndex];
                    this.currentBlock = array;
                    this.valueIndex = 0;
                    while (this.valueIndex < this.currentBlock.Length)
                    {
                        ulong num2 = this.currentBlock[this.valueIndex];
                        // A value passes if it has every include bit and no exclude bit: with
                        // shared 0b0110 and dead 0b0001, 0b1110 passes, 0b0111 fails on bit 0 and
                        // 0b1100 lacks bit 1; a zero include mask accepts everything not excluded.
                        if ((num2 & this.shared) == this.shared && (num2 & this.dead) == 0uL)
                        {
                            this.current = num2;
                            // Records a suspended yield so the next MoveNext takes the case 1
                            // branch.
                            this.state = 1;
                            return true;
                        }
                        this.valueIndex++;
                    }
                    this.currentBlock = null;
                    this.blockIndex++;
                }
                // State is already -1 here, so any further MoveNext returns false at once.
                this.blocks = null;
                return false;
            }

            ulong IEnumerator<ulong>.Current
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerHidden]
            IEnumerator<ulong> IEnumerable<ulong>.GetEnumerator()
            {
                KeyTable.MaskEnumerator f;
                // The first call on the creating thread reuses this object; any other call gets a
                // fresh instance in state 0, so repeated enumerations of one sequence stay
                // independent.
                if (this.state == -2 && this.initialThreadId == Thread.CurrentThread.ManagedThreadId)
                {
                    this.state = 0;
                    f = this;
                }
                else
                {
                    f = new KeyTable.MaskEnumerator(0);
                }
                f.shared = this.IncludeMask;
                f.dead = this.ExcludeMask;
                return f;
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<ulong>)this).GetEnumerator();
            }
        }

        private sealed class ListValueEnumerator :
            IEnumerator<ulong>,
            IDisposable,
            IEnumerator
        {
            /// <summary>
            /// Values used: 0 not started, -3 holding a live list enumerator, 1 suspended after a
            /// yield, -1 finished.
            /// </summary>
            private int state;

            private ulong current;

            public KeyTable Owner;

            private List<ulong>.Enumerator listEnumerator;

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ListValueEnumerator(int state)
            {
                this.state = state;
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IDisposable.Dispose()
            {
                int num = this.state;
                // Only states -3 and 1 hold a list enumerator, so disposing before start or after
                // the end does nothing.
                if (num == -3 || num == 1)
                {
                    this.ReleaseEnumerator();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            bool IEnumerator.MoveNext()
            {
                try
                {
                    switch (this.state)
                    {
                        case 0:
                            this.state = -1;
                            // List enumerators throw on MoveNext if the list was modified since
                            // they were created; the catch below handles that path.
                            this.listEnumerator = this.Owner.codePoints.GetEnumerator();
                            this.state = -3;
                            break;
                        case 1:
                            this.state = -3;
                            break;
                        default:
                            return false;
                    }
                    if (this.listEnumerator.MoveNext())
                    {
                        this.current = this.listEnumerator.Current;
                        this.state = 1;
                        return true;
                    }
                    // On exhaustion the enumerator is released and cleared, and state -1 makes
                    // later MoveNext calls return false.
                    this.ReleaseEnumerator();
                    this.listEnumerator = default(List<ulong>.Enumerator);
                    return false;
                }
                catch
                {
                    ((IDisposable)this).Dispose();
                    // Disposing before rethrowing leaves the cursor in state -1, so it cannot be
                    // resumed after a failure.
                    throw;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReleaseEnumerator()
            {
                // State is set before disposing, so a later Dispose call sees -1 and releases
                // nothing twice.
                this.state = -1;
                this.listEnumerator.Dispose();
            }

            ulong IEnumerator<ulong>.Current
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            [DebuggerHidden]
            [MethodImpl(MethodImplOptions.NoInlining)]
            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }
        }
    }
}
