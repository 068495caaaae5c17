/*
 * Static settings for the whole process: three mode switches that start off, and an unset
 * configuration name.
 */
using System;

namespace Runtime
{
    class FeatureFlags
    {
        internal static Boolean IsPrimaryMode = false;
        internal static Boolean IsSecondaryMode = false;
        internal static Boolean IsTertiaryMode = false;
        internal static String ActiveConfigName = null;
    }
}
