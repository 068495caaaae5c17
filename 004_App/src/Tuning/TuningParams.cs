namespace Tuning
{
    /// <summary>
    /// Calibration of the postflop strategy: the logit slopes and player exponents that turn a
    /// raw margin into a confidence, and the multi-way factors. Initialize sets the neutral values
    /// (slope 1, exponent 0, factors 1), so an uncalibrated run leaves the margins as computed.
    /// </summary>
    internal static class TuningParams
    {
        public static bool DisableCalibration;
        public static bool ScaleMultiway;
        public static double HeroPlayerExponent, VillainPlayerExponent, HeroLogitScale, VillainLogitScale;
        public static double MultiwayMid, MultiwayMidLastToAct, MultiwayHigh, MultiwayHighLastToAct;

        public static void Initialize()
        {
            DisableCalibration = false;
            ScaleMultiway = true;
            HeroPlayerExponent = VillainPlayerExponent = 0.0;
            HeroLogitScale = VillainLogitScale = 1.0;
            MultiwayMid = MultiwayMidLastToAct = MultiwayHigh = MultiwayHighLastToAct = 1.0;
        }
    }
}
