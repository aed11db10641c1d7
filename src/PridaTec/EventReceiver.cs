/*
 * Wraps a handler delegate so the EventManager singleton can deliver events to it. The receiver
 * registers or unregisters itself one event name at a time, and OnEvent hands each event to the
 * handler and returns the handler's result.
 */
namespace PridaTec
{
    /// <summary>  
    /// 事件接收类，可以理解成收音机  
    /// </summary>  
    public class EventReceiver
    {
        public LogicEventHandler handler = null;

        public EventReceiver(LogicEventHandler Handler)
        {
            handler = Handler;

        }

        internal bool OnEvent(Event evt)
        {
            return handler(evt);
        }

        public virtual void RegisterEvent(EEventName eventName)
        {
            EventManager.GetSingleton().RegisterEvent(this, eventName);
        }
        public virtual void UnregisterEvent(EEventName eventName)
        {
            EventManager.GetSingleton().UnregisterEvent(this, eventName);
        }

    }
}
