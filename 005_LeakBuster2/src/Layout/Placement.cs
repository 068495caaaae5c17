/*
 * Bundles a 3D position, an integer 2D offset and a scale as public mutable fields, which the
 * constructor fills.
 */
using Layout;

using System.Drawing;
using System.Runtime.CompilerServices;

namespace Layout
{
    class Placement
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Placement(double x, double y, double z, Point offset, double scale)
        {
            X = x;
            Y = y;
            Z = z;
            Offset = offset;
            Scale = scale;

        }

        public double X;
        public double Y;
        public double Z;
        public Point Offset;
        public double Scale;

    }
}
