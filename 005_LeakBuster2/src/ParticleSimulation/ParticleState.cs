/*
 * Holds one particle's speed, heading, mass, origin point and next-frame distance as public
 * mutable fields, all five set by the single constructor.
 */
namespace ParticleSimulation
{
    class ParticleState
    {
        public double Speed;

        public double Heading;

        public double Mass;
        public System.Drawing.Point Origin = new System.Drawing.Point();
        public double NextFrameDistance = 0;

        /// <summary>
        /// Arguments map by position: TF to Speed, TP to Heading and tfpp to Mass, and the
        /// constructor replaces the initial values of Origin and NextFrameDistance.
        /// </summary>
        public ParticleState(double TF, double TP, double tfpp, System.Drawing.Point MousePos, double DistanceToNextFramePixels)
        {
            Speed = TF;
            Heading = TP;
            Mass = tfpp;
            Origin = MousePos;
            NextFrameDistance = DistanceToNextFramePixels;
        }
    }
}
