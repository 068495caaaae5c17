namespace MeasurementModels
{
	internal partial class Measurement
	{
		/// <summary>
		/// The kind of a hand action. 0, the kind of an entry that is no action (a seat's stack), has no name.
		/// </summary>
		internal enum MarkerKind
		{
			Ante = 1,
			SmallBlind,
			BigBlind,
			Fold,
			Check,
			Call,
			Bet,
			Raise,
			Untitled
		}
	}
}
