using System;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 事件管理器：游戏的事件总线。
    /// SendEvent delivers at once, PostEvent queues the event until the next Update. With a receiver
    /// the event goes to that receiver only, otherwise to every receiver registered for its name.
    /// Once delivered, the event is reset and goes back to the pool that CreateEvent draws from.
    /// The pool and the queue are locked, since network callbacks may post from another thread.
    /// </summary>
    public class EventManager : Singleton<EventManager>
    {
        private struct PostedEvent
        {
            public Event evt;
            public EventReceiver receiver;
        }

        private Dictionary<EEventName, List<EventReceiver>> mReceivers = new Dictionary<EEventName, List<EventReceiver>>();

        /// <summary>
        /// Update swaps the two lists, so events posted while it delivers wait for the next frame.
        /// </summary>
        private List<PostedEvent> mPostedEvents = new List<PostedEvent>();
        private List<PostedEvent> mDeliveringEvents = new List<PostedEvent>();

        private Stack<Event> mEventPool = new Stack<Event>();

        private Dictionary<string, EEventName> mEventNames = new Dictionary<string, EEventName>();

        private int mNextEventID = 0;

        private object mLock = new object();

        /// <summary>
        /// Builds the table that GetEEventName reads.
        /// </summary>
        public void Init()
        {
            mEventNames.Clear();
            foreach (EEventName name in Enum.GetValues(typeof(EEventName)))
            {
                mEventNames[name.ToString()] = name;
            }
        }

        /// <summary>
        /// Maps a name written as text (Lua, movie scripts) to its EEventName; EN_NONE when unknown.
        /// </summary>
        public EEventName GetEEventName(string name)
        {
            if (mEventNames.Count == 0)
            {
                Init();
            }
            EEventName eventName;
            if (name != null && mEventNames.TryGetValue(name, out eventName))
            {
                return eventName;
            }
            return EEventName.EN_NONE;
        }

        /// <summary>
        /// args, when given, are parameter names and values in turn.
        /// </summary>
        public Event CreateEvent(EEventName name, params object[] args)
        {
            Event evt = null;
            lock (mLock)
            {
                if (mEventPool.Count > 0)
                {
                    evt = mEventPool.Pop();
                    evt.mInPool = false;
                }
                mNextEventID++;
                if (evt == null)
                {
                    evt = new Event();
                }
                evt.mID = mNextEventID;
            }
            evt.mName = name;

            if (args != null)
            {
                for (int i = 0; i + 1 < args.Length; i += 2)
                {
                    evt.AddParam(Convert.ToString(args[i]), args[i + 1]);
                }
            }
            return evt;
        }

        /// <summary>
        /// The packed form: the name first, then parameter names and values.
        /// </summary>
        public Event CreateEvent(object[] args)
        {
            object[] rest = new object[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            return CreateEvent((EEventName)args[0], rest);
        }

        /// <summary>
        /// Hands an event back to the pool. An event already in the pool is not added again.
        /// </summary>
        public void RetreiveEvent(Event evt)
        {
            if (evt == null)
            {
                return;
            }
            lock (mLock)
            {
                if (evt.mInPool)
                {
                    return;
                }
                evt.Reset();
                evt.mInPool = true;
                mEventPool.Push(evt);
            }
        }

        public void RegisterEvent(EventReceiver receiver, EEventName name)
        {
            if (receiver == null)
            {
                return;
            }
            List<EventReceiver> receivers;
            if (!mReceivers.TryGetValue(name, out receivers))
            {
                receivers = new List<EventReceiver>();
                mReceivers.Add(name, receivers);
            }
            if (!receivers.Contains(receiver))
            {
                receivers.Add(receiver);
            }
        }

        public void UnregisterEvent(EventReceiver receiver, EEventName name)
        {
            List<EventReceiver> receivers;
            if (receiver != null && mReceivers.TryGetValue(name, out receivers))
            {
                receivers.Remove(receiver);
            }
        }

        /// <summary>
        /// Queues the event; Update delivers it.
        /// </summary>
        public void PostEvent(Event evt, EventReceiver receiver = null)
        {
            if (evt == null)
            {
                return;
            }
            PostedEvent posted;
            posted.evt = evt;
            posted.receiver = receiver;
            lock (mLock)
            {
                mPostedEvents.Add(posted);
            }
        }

        /// <summary>
        /// Delivers the event before returning.
        /// </summary>
        public void SendEvent(Event evt, EventReceiver receiver = null)
        {
            if (evt == null)
            {
                return;
            }
            Deliver(evt, receiver);
        }

        /// <summary>
        /// Delivers what was posted before this call, in the order it was posted.
        /// </summary>
        public void Update(float deltaTime)
        {
            lock (mLock)
            {
                List<PostedEvent> posted = mPostedEvents;
                mPostedEvents = mDeliveringEvents;
                mDeliveringEvents = posted;
            }
            for (int i = 0; i < mDeliveringEvents.Count; i++)
            {
                Deliver(mDeliveringEvents[i].evt, mDeliveringEvents[i].receiver);
            }
            mDeliveringEvents.Clear();
        }

        /// <summary>
        /// A receiver that unregisters while the event is going round is skipped. An exception in
        /// one handler is logged and does not keep the event from the others.
        /// </summary>
        private void Deliver(Event evt, EventReceiver receiver)
        {
            if (receiver != null)
            {
                Handle(receiver, evt);
            }
            else
            {
                List<EventReceiver> receivers;
                if (mReceivers.TryGetValue(evt.GetName(), out receivers) && receivers.Count > 0)
                {
                    EventReceiver[] snapshot = receivers.ToArray();
                    for (int i = 0; i < snapshot.Length; i++)
                    {
                        if (receivers.Contains(snapshot[i]))
                        {
                            Handle(snapshot[i], evt);
                        }
                    }
                }
            }
            RetreiveEvent(evt);
        }

        private void Handle(EventReceiver receiver, Event evt)
        {
            try
            {
                receiver.OnEvent(evt);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }
    }
}
