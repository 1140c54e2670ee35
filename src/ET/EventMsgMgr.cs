using System.Collections.Generic;

namespace ET
{
    /// <summary>
    /// Named events: several handlers a name, called at once in the order they were registered.
    /// Sending a name that has no handler does nothing.
    /// </summary>
    public class EventMsgMgr
    {
        public delegate void EventFunc(params object[] objs);

        private static Dictionary<string, List<EventFunc>> events = new Dictionary<string, List<EventFunc>>();

        public static void RegisterEvent(string name, EventFunc func)
        {
            if (!events.ContainsKey(name))
            {
                events.Add(name, new List<EventFunc>());
            }
            events[name].Add(func);
        }

        /// <summary>
        /// Removes one handler equal to func; a new delegate of the same target and method is equal.
        /// </summary>
        public static void RemoveEvent(string name, EventFunc func)
        {
            if (events.ContainsKey(name))
            {
                events[name].Remove(func);
            }
        }

        public static void SendEvent(string name, params object[] objs)
        {
            if (!events.ContainsKey(name))
            {
                return;
            }
            // A handler may register or remove handlers while the event is being sent.
            foreach (EventFunc func in events[name].ToArray())
            {
                func(objs);
            }
        }
    }
}
