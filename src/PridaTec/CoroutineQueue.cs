/*
 * Runs a queue of Lua coroutines one after another and reports when all are done. Push hands over
 * the queue, Go starts the next entry through CoroutineScriptManager.CallDynamicFun, and the
 * manager's EN_COROUTINE_FINISH event, sent straight to this object's own receiver, drives the
 * next Go. When no entries remain, Finish sends EN_COROUTINE_QUEUE_FINISH with this queue's
 * InstanceID to the receiver given to the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	public class CoroutineQueue
	{
		/// <summary>
		/// Shared counter across all queues; the first instance gets 1, the next 2, and so on.
		/// </summary>
		private static int ID = 1;
		private EventReceiver eventReceiver = null;
		/// <summary>
		/// Receiver that is told when the whole queue has finished; cleared after that single
		/// notification.
		/// </summary>
		private EventReceiver holdEventReceiver = null;
		/// <summary>
		/// Makes Push one-shot: later calls are ignored.
		/// </summary>
		private bool bPush = false;

		private Queue<CoroutineData> queue = new Queue<CoroutineData>();

		/// <summary>
		/// ID of the coroutine now running, written through the ref argument of CallDynamicFun; -1
		/// means none has started yet.
		/// </summary>
		private int luaFunID = -1;
		public int InstanceID = -1;

		public CoroutineQueue(EventReceiver receiver)
		{
			InstanceID = GetInstanceID();

			holdEventReceiver = receiver;
			// This receiver is handed to the manager as the holder of each started coroutine, so
			// the finish event reaches OnEvent without any registration.
			eventReceiver = new EventReceiver(OnEvent); 
		}

		public static int GetInstanceID()
		{
			return ID++;
		}

		void Destory()
		{
			eventReceiver = null;		
		}

		public void Push(Queue<CoroutineData> coroutines)
		{
			if(!bPush)
			{
				queue = coroutines;
				bPush = true;
			}
		}

		/// <summary>
		/// An empty queue before any start finishes at once; otherwise one entry is dequeued and
		/// started, and its finish event calls Go again.
		/// </summary>
		public void Go()
		{
			if(-1 == luaFunID && queue.Count == 0)
			{
				Finish();
				return;
			}

			if(queue.Count > 0)
			{
				CoroutineData data = queue.Dequeue();
				Singleton<CoroutineScriptManager>.GetSingleton().CallDynamicFun(data.mFunPath, ref luaFunID, data.funParam, eventReceiver);
			}
		}

		void Finish()
		{
			Destory();

			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_QUEUE_FINISH);
			evt.AddParam("InstanceID", InstanceID);
			Singleton<EventManager>.GetSingleton().SendEvent(evt, holdEventReceiver);

			holdEventReceiver = null;
		}

		/// <summary>
		/// Only the finish of the coroutine this queue last started advances it; finish events for
		/// other IDs are ignored.
		/// </summary>
		bool OnEvent(Event evt)
		{
			EEventName name = evt.GetName();
			switch(name)
			{
			case EEventName.EN_COROUTINE_FINISH:
				{
					int funID = System.Convert.ToInt32(evt.GetParam("funID"));
					if(funID == luaFunID)
					{
						if(queue.Count > 0)
						{
							Go();
						}
						else
						{
							Finish();
						}
					}			
				}
				break;
			}
			
			return false;
		}
	}
}
