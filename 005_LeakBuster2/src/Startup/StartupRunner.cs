/*
 * Holds public static flags, timestamps, counters, a string and a step-type array, and provides
 * one method that makes nine calls in a fixed order, mostly on singleton Instance objects from
 * other namespaces. The calls run one after another on the calling thread, and each returns before
 * the next begins.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Startup
{
    static class StartupRunner
    {
        /// <summary>
        /// These public static fields are shared across the whole process and have no locking here,
        /// so a reader sees whatever the last writer stored.
        /// </summary>
        static public bool BoolFlag01 = false;
        static public bool BoolFlag02 = false;
        /// <summary>
        /// Fields with no initializer start as false, DateTime.MinValue, zero or null, so StepTypes
        /// stays null until something assigns it.
        /// </summary>
        static public bool BoolFlag03;
        static public bool BoolFlag04;
        static public bool BoolFlag05;
        static public bool BoolFlag06;
        static public bool BoolFlag07;
        static public bool BoolFlag08;
        static public bool BoolFlag09;
        static public bool BoolFlag10;
        static public bool BoolFlag11;
        static public bool BoolFlag12;
        static public bool BoolFlag13;
        static public bool BoolFlag14;
        static public bool BoolFlag15;
        static public bool BoolFlag16;
        static public bool BoolFlag17;
        static public bool BoolFlag18;
        static public bool BoolFlag19;
        static public bool BoolFlag20;
        static public DateTime DateStamp01;
        static public DateTime DateStamp02;
        static public DateTime DateStamp03;
        static public DateTime DateStamp04;
        static public DateTime DateStamp05;
        static public DateTime DateStamp06;
        static public int Counter01;
        static public int Counter02;
        static public int Counter03;
        static public string TextValue;
        static public StepFlags.FlagSet[] StepTypes;

        /// <summary>
        /// NoInlining keeps this method as its own call frame, so the JIT never merges it into a
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public void RunStartupSequence()
        {
            // Nothing here catches exceptions, so a throw from any call skips every call after it.
            LeakBuster2._5.UCHeader.Instance.ClearStepMarks();
            App.Lookup.GaugeResultPage.GridDefaults.NavigateForward();
            StatPreviewForms.ReportPanel.Instance.RefreshHost();
            StakeReports.StakeReportPanel.Instance.ResetDateFilter();
            HandStatsViews.PositionStatsControl.Instance.ResetDefaultFilter();
            HandAnalysis.HandAnalysisControl.Instance.ResetFilterAndReload();
            LeakBuster2._5.UCStep7.Instance.ClearSelection();
            LeakBuster2._5.UCStep8.Instance.ResetFilters();
            OpponentViews.OpponentStatsPanel.Instance.ClearFilters();
        }
    }
}
