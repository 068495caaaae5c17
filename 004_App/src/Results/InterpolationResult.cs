namespace Results
{
    /// <summary>A row position on ValueTables.CurveValues and the two column values there.</summary>
    internal class InterpolationResult
    {
        public float Position;
        public float Threshold;
        public float[] Values = new float[2];
    }
}
