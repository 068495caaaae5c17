using System.Collections.Generic;
using HandHistoryAnalysis;
using LeakBuster2._5;

namespace PokerLeakReview
{
    /// <summary>
    /// One leak found by a step: its name, advice notes, the values behind it and the hands it was
    /// found in. variant is the step that made it, context the object of that step that the leak's
    /// hands are found again through (Step4Infos, StepInfo, PriceRecord, LeakReportExporter, ...).
    /// isVerbose is false where the unregistered mode locks the leak.
    /// </summary>
    internal class LeakRecord
    {
        private string handName;

        internal string title;
        internal string description;
        internal List<string> adviceNotes = new List<string>();
        internal double baseValue;
        internal double cachedValue;
        internal int frequency;
        internal object context;
        internal Stake stake;
        internal bool isSuited;
        internal bool isVerbose;
        internal bool isFlagged;
        internal int variant;
        internal ResultKind rank;
        internal float weight;
        internal List<PlayerHandStats> taggedHands = new List<PlayerHandStats>();
        internal List<KeyValuePair<string, string[]>> violations = new List<KeyValuePair<string, string[]>>();

        internal LeakRecord(bool unlocked)
        {
            isVerbose = unlocked;
        }

        internal LeakRecord(string title, string advice, double value, int count, bool unlocked, List<PlayerHandStats> hands, int variant)
            : this(unlocked)
        {
            SetHandName(title);
            this.title = title;
            adviceNotes.Add(advice);
            baseValue = value;
            frequency = count;
            taggedHands = hands;
            this.variant = variant;
        }

        internal void SetHandName(string name)
        {
            handName = name;
        }

        internal string GetHandName()
        {
            return handName;
        }
    }
}
