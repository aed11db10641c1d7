/*
 * Holds one queued coroutine step: CoroutineQueue.Go reads its function path and string parameter
 * list and starts it through CoroutineScriptManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	public class CoroutineData
	{
		public int mID = int.MinValue;
		public string mFunPath = "";
		public string mFunParamStr = "";
		
		public List<string> funParam = new List<string>();
	}
}
