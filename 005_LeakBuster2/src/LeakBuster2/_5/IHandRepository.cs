/*
 * Declares a two-value mode enum and an internal contract for storing player hands and checking
 * hand ids.
 */
using System.Collections.Generic;
using LeakBuster.BL;
namespace LeakBuster2._5
{
	public enum UCStep1NewMode
	{
		Leaks,
		Hands
	}
}
namespace Persistence
{
	internal interface IHandRepository
	{
		void Store(IEnumerable<IHM2PlayerHand> hands);

		void Store(IHM2PlayerHand hand);

		bool Exists(long handId);

		/// <summary>
		/// Batch lookup that returns a true-or-false flag keyed by hand id.
		/// </summary>
		IDictionary<long, bool> Exists(IEnumerable<long> handIds);
	}
}
