/*
 * Moves the non-null entries of a five-slot array to its front, keeping their order and leaving
 * the trailing slots null.
 */
using System;
using System.Diagnostics;
using System.Timers;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = System.Random;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
		#region 
		private void ValidWJOnFightWJList(ref WuJiang[] wj) {
			WuJiang[] compacted = new WuJiang[5];
			int filledCount = 0;
			for (int i = 0; i < 5; i++) {
				if (wj[i] != null) {
					compacted[filledCount++] = wj[i];
				}
			}
			// Swaps in the caller's array reference through ref, so the caller's old array is left
			// as it was.
			wj = compacted;
		}
		#endregion
    }
}
