/*
 * Holds one candidate grouping of analysed hands for a strategy report: a category and label,
 * numeric scores such as expected value, equity figures, blinds-won percentage and rank, the
 * per-hand stats, tags, and a list of keyed messages. Messages are appended through two static
 * helpers that take the candidate as an explicit argument. A static Changed event is shared by
 * every instance, and its accessors let listeners subscribe and unsubscribe from any thread
 * without a lock. IsFourBetCandidate is a stateless test on a single hand that matches its hole
 * cards against a list of strings and checks its four-bet and all-in flags.
 */
using HandHistoryAnalysis;
using LeakBuster.BL;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

    namespace PokerStrategy
    {
        internal partial class ActionCandidate
        {
            internal string Category;

            internal string Label;

            /// <summary>
            /// Each entry pairs a message key with its arguments; the two helpers below always
            /// store a non-null array, empty from AddMessage and with one element from
            /// AddMessageWithArgument.
            /// </summary>
            internal List<KeyValuePair<string, string[]>> Messages;

            internal double ExpectedValue;

            /// <summary>
            /// AverageEquity, TotalEquity and EquityCount are plain fields with no accessor logic,
            /// so writing one never updates the others; code that changes the total or count must
            /// set the average itself if it needs to stay in step.
            /// </summary>
            internal double AverageEquity;

            internal double TotalEquity;

            internal double EquityCount;

            internal double BlindsWonPercent;

            internal double Rank;

            internal List<PlayerHandStats> Actions;

            internal List<string> Tags;

            // The ids of the group's hands, when it was read back from the saved report without them.
            internal List<string> HandIds;

            /// <summary>
            /// Backing delegate for Changed. Because it is static, it is shared by every
            /// ActionCandidate. It is null while nobody is subscribed, including after the last
            /// handler is removed.
            /// </summary>
            private static EventHandler changedHandler;

            /// <summary>
            /// Subscription is on the type, not on an instance, so the static field keeps each
            /// added handler and its target reachable until the handler is removed.
            /// </summary>
            internal static event EventHandler Changed
            {
                // The JIT keeps this accessor as its own call instead of inlining it into callers.
                [MethodImpl(MethodImplOptions.NoInlining)]
                add
                {
                    // Snapshot the current list. Delegates are immutable, so Combine builds a new
                    // list and leaves this one unchanged.
                    EventHandler eventHandler = ActionCandidate.changedHandler;
                    EventHandler eventHandler2;
                    do
                    {
                        // eventHandler2 holds the value this pass expects to replace; eventHandler
                        // then receives what the exchange actually found.
                        eventHandler2 = eventHandler;
                        EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                        // The new list is published only if the field still holds the snapshot.
                        // CompareExchange returns what it found, and if another thread changed the
                        // field in between, that value differs from eventHandler2 and the loop
                        // retries from it, so no concurrent subscription is lost. Example: threads
                        // A and B both read list L; A swaps in L+a; B's exchange finds L+a, fails,
                        // and B retries to build L+a+b.
                        eventHandler = Interlocked.CompareExchange<EventHandler>(ref ActionCandidate.changedHandler, value2, eventHandler2);
                    }
                    while (eventHandler != eventHandler2);
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                remove
                {
                    EventHandler eventHandler = ActionCandidate.changedHandler;
                    EventHandler eventHandler2;
                    do
                    {
                        eventHandler2 = eventHandler;
                        // Delegate.Remove drops the last occurrence of value from the list. If
                        // value is absent, the list comes back unchanged; if it was the only
                        // handler, the result is null.
                        EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                        // This uses the same compare-and-retry as add, so a concurrent add or
                        // remove is never overwritten by a stale list.
                        eventHandler = Interlocked.CompareExchange<EventHandler>(ref ActionCandidate.changedHandler, value2, eventHandler2);
                    }
                    while (eventHandler != eventHandler2);
                }
            }

            /// <summary>
            /// Appends a message that has a key and no arguments. Messages must already hold a
            /// list, since a null Messages throws NullReferenceException here. Repeated keys become
            /// separate entries, because a list of pairs keeps duplicates.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static void AddMessage(ActionCandidate candidate, string key)
            {
                candidate.Messages.Add(new KeyValuePair<string, string[]>(key, new string[0]));
            }

            /// <summary>
            /// Works like AddMessage, but wraps the single argument in a one-element array. A null
            /// argument is stored as is, so the array then holds one null element.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static void AddMessageWithArgument(ActionCandidate candidate, string key, string argument)
            {
                candidate.Messages.Add(new KeyValuePair<string, string[]>(key, new string[]
                {
				argument
                }));
            }

            /// <summary>
            /// Returns true only when all three tests pass for this hand: its hole-card string
            /// equals one of the strings listed below, the player four-bet, and
            /// StreetWentAllInAsInt is anything other than 1.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsFourBetCandidate(IHM2PlayerHand hand)
            {
                // The whole lookup array is rebuilt on every call, fetching each entry from the
                // string table before IsOneOf runs. Because && short-circuits, DidFourBet is read
                // only when the hole cards match, and StreetWentAllInAsInt only when DidFourBet is
                // also true.
                return CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[]
                {
				LocalText.StringTable.GetString(776570),
				LocalText.StringTable.GetString(776578),
				LocalText.StringTable.GetString(776586),
				LocalText.StringTable.GetString(776594),
				LocalText.StringTable.GetString(776602),
				LocalText.StringTable.GetString(776610),
				LocalText.StringTable.GetString(776618),
				LocalText.StringTable.GetString(776626),
				LocalText.StringTable.GetString(776634),
				LocalText.StringTable.GetString(776644),
				LocalText.StringTable.GetString(776654),
				LocalText.StringTable.GetString(776664),
				LocalText.StringTable.GetString(776674),
				LocalText.StringTable.GetString(776684),
				LocalText.StringTable.GetString(776694),
				LocalText.StringTable.GetString(776704),
				LocalText.StringTable.GetString(776714),
				LocalText.StringTable.GetString(776724),
				LocalText.StringTable.GetString(776734),
				LocalText.StringTable.GetString(776744),
				LocalText.StringTable.GetString(776754),
				LocalText.StringTable.GetString(776764),
				LocalText.StringTable.GetString(776774),
				LocalText.StringTable.GetString(776784),
				LocalText.StringTable.GetString(776794),
				LocalText.StringTable.GetString(776804),
				LocalText.StringTable.GetString(776814),
				LocalText.StringTable.GetString(776824),
				LocalText.StringTable.GetString(776834),
				LocalText.StringTable.GetString(776844),
				LocalText.StringTable.GetString(776854),
				LocalText.StringTable.GetString(776864),
				LocalText.StringTable.GetString(776874),
				LocalText.StringTable.GetString(776884),
				LocalText.StringTable.GetString(776894),
				LocalText.StringTable.GetString(776904),
				LocalText.StringTable.GetString(776914),
				LocalText.StringTable.GetString(776924),
				LocalText.StringTable.GetString(776934),
				LocalText.StringTable.GetString(776944),
				LocalText.StringTable.GetString(776954),
				LocalText.StringTable.GetString(776964),
				LocalText.StringTable.GetString(776974),
				LocalText.StringTable.GetString(776984),
				LocalText.StringTable.GetString(776994),
				LocalText.StringTable.GetString(777004),
				LocalText.StringTable.GetString(777014),
				LocalText.StringTable.GetString(777024),
				LocalText.StringTable.GetString(777034),
				LocalText.StringTable.GetString(777044),
				LocalText.StringTable.GetString(777054),
				LocalText.StringTable.GetString(777064),
				LocalText.StringTable.GetString(777074),
				LocalText.StringTable.GetString(777084),
				LocalText.StringTable.GetString(777094),
				LocalText.StringTable.GetString(777104),
				LocalText.StringTable.GetString(777114),
				LocalText.StringTable.GetString(777124),
				LocalText.StringTable.GetString(777134),
				LocalText.StringTable.GetString(777144),
				LocalText.StringTable.GetString(777154),
				LocalText.StringTable.GetString(777164),
				LocalText.StringTable.GetString(777174),
				LocalText.StringTable.GetString(777184),
				LocalText.StringTable.GetString(777194),
				LocalText.StringTable.GetString(777204),
				LocalText.StringTable.GetString(777214),
				LocalText.StringTable.GetString(777224),
				LocalText.StringTable.GetString(777234),
				LocalText.StringTable.GetString(777244),
				LocalText.StringTable.GetString(777254),
				LocalText.StringTable.GetString(777264),
				LocalText.StringTable.GetString(777274),
				LocalText.StringTable.GetString(777284),
				LocalText.StringTable.GetString(777294),
				LocalText.StringTable.GetString(777304),
				LocalText.StringTable.GetString(777314),
				LocalText.StringTable.GetString(777324),
				LocalText.StringTable.GetString(777334),
				LocalText.StringTable.GetString(777344),
				LocalText.StringTable.GetString(777354),
				LocalText.StringTable.GetString(777364),
				LocalText.StringTable.GetString(777374),
				LocalText.StringTable.GetString(777384),
				LocalText.StringTable.GetString(777394),
				LocalText.StringTable.GetString(777404),
				LocalText.StringTable.GetString(777414),
				LocalText.StringTable.GetString(777424),
				LocalText.StringTable.GetString(777434),
				LocalText.StringTable.GetString(777444),
				LocalText.StringTable.GetString(777454),
				LocalText.StringTable.GetString(777464),
				LocalText.StringTable.GetString(777474),
				LocalText.StringTable.GetString(777484),
				LocalText.StringTable.GetString(777494),
				LocalText.StringTable.GetString(777504),
				LocalText.StringTable.GetString(777514),
				LocalText.StringTable.GetString(777524),
				LocalText.StringTable.GetString(777534),
				LocalText.StringTable.GetString(777544),
				LocalText.StringTable.GetString(777554),
				LocalText.StringTable.GetString(777564),
				LocalText.StringTable.GetString(777574),
				LocalText.StringTable.GetString(777584),
				LocalText.StringTable.GetString(777594),
				LocalText.StringTable.GetString(777604),
				LocalText.StringTable.GetString(777614),
				LocalText.StringTable.GetString(777624),
				LocalText.StringTable.GetString(777634),
				LocalText.StringTable.GetString(777644),
				LocalText.StringTable.GetString(777654),
				LocalText.StringTable.GetString(777664),
				LocalText.StringTable.GetString(777674),
				LocalText.StringTable.GetString(777684),
				LocalText.StringTable.GetString(777694),
				LocalText.StringTable.GetString(777704),
				LocalText.StringTable.GetString(777714),
				LocalText.StringTable.GetString(777724),
				LocalText.StringTable.GetString(777734),
				LocalText.StringTable.GetString(777744),
				LocalText.StringTable.GetString(777754),
				LocalText.StringTable.GetString(777764),
				LocalText.StringTable.GetString(777774),
				LocalText.StringTable.GetString(777784),
				LocalText.StringTable.GetString(777794),
				LocalText.StringTable.GetString(777804),
				LocalText.StringTable.GetString(777814),
				LocalText.StringTable.GetString(777824),
				LocalText.StringTable.GetString(777834),
				LocalText.StringTable.GetString(777844),
				LocalText.StringTable.GetString(777854),
				LocalText.StringTable.GetString(777864),
				LocalText.StringTable.GetString(777874),
				LocalText.StringTable.GetString(777884),
				LocalText.StringTable.GetString(777894),
				LocalText.StringTable.GetString(777904),
				LocalText.StringTable.GetString(777914),
				LocalText.StringTable.GetString(777924),
				LocalText.StringTable.GetString(777934),
				LocalText.StringTable.GetString(777944),
				LocalText.StringTable.GetString(777954),
				LocalText.StringTable.GetString(777964),
				LocalText.StringTable.GetString(777974),
				LocalText.StringTable.GetString(777984),
				LocalText.StringTable.GetString(777994),
				LocalText.StringTable.GetString(778004),
				LocalText.StringTable.GetString(778014),
				LocalText.StringTable.GetString(778024),
				LocalText.StringTable.GetString(778034),
				LocalText.StringTable.GetString(778044),
				LocalText.StringTable.GetString(778054),
				LocalText.StringTable.GetString(778064),
				LocalText.StringTable.GetString(778074),
				LocalText.StringTable.GetString(778084),
				LocalText.StringTable.GetString(778094),
				LocalText.StringTable.GetString(778104),
				LocalText.StringTable.GetString(778114),
				LocalText.StringTable.GetString(778124),
				LocalText.StringTable.GetString(778134),
				LocalText.StringTable.GetString(778144)
                }) && hand.DidFourBet && hand.StreetWentAllInAsInt != 1;
            }
        }
    }
