using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 逻辑事件：一个事件名加若干命名参数。
    /// Events made by EventManager.CreateEvent come from its pool and go back to it once they have
    /// been delivered, so a receiver that wants to keep one past its handler copies it.
    /// </summary>
    public class Event
    {
        /// <summary>
        /// Parameter names are mapped to small numbers once per run; paramList is keyed by them.
        /// </summary>
        private static Dictionary<string, int> sParamKeys = new Dictionary<string, int>();

        public EEventName mName = EEventName.EN_NONE;

        /// <summary>
        /// Serial number given by EventManager.CreateEvent; 0 for an event made with new.
        /// </summary>
        public int mID = 0;

        public Dictionary<int, object> paramList = new Dictionary<int, object>();

        /// <summary>
        /// Set while the event lies in EventManager's pool, so it is never pooled twice.
        /// </summary>
        internal bool mInPool = false;

        public Event()
        {
        }

        public Event(EEventName name)
        {
            mName = name;
        }

        public int ID
        {
            get { return mID; }
        }

        public EEventName GetName()
        {
            return mName;
        }

        /// <summary>
        /// A second value under the same name replaces the first.
        /// </summary>
        public void AddParam(string name, object value)
        {
            paramList[GetParamKey(name)] = value;
        }

        public void AddParam<T>(string name, T value)
        {
            paramList[GetParamKey(name)] = value;
        }

        /// <summary>
        /// Null when the event carries no parameter of that name.
        /// </summary>
        public object GetParam(string name)
        {
            object value;
            if (name != null && paramList.TryGetValue(GetParamKey(name), out value))
            {
                return value;
            }
            return null;
        }

        public bool HasParam(string name)
        {
            return name != null && paramList.ContainsKey(GetParamKey(name));
        }

        /// <summary>
        /// The list itself, not a copy.
        /// </summary>
        public Dictionary<int, object> GetParamList()
        {
            return paramList;
        }

        public int GetParamCount()
        {
            return paramList.Count;
        }

        /// <summary>
        /// Drops the name and every parameter.
        /// </summary>
        public void Reset()
        {
            mName = EEventName.EN_NONE;
            mID = 0;
            paramList.Clear();
        }

        private static int GetParamKey(string name)
        {
            lock (sParamKeys)
            {
                int key;
                if (!sParamKeys.TryGetValue(name, out key))
                {
                    key = sParamKeys.Count + 1;
                    sParamKeys.Add(name, key);
                }
                return key;
            }
        }
    }
}
