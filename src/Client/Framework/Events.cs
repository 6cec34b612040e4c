using System;
using System.Collections.Generic;

namespace PELDEBEX.Client.Framework
{
    /// <summary>The handlers added for a module's name and event key run when that module raises that event.</summary>
    public static class Events
    {
        private static readonly Dictionary<string, EventModuleHandler> s_handlers = new Dictionary<string, EventModuleHandler>();

        public static void AddSupportedEvent(string moduleName, string eventKey, EventModuleHandler handler)
        {
            var key = Key(moduleName, eventKey);
            s_handlers.TryGetValue(key, out var handlers);
            s_handlers[key] = handlers + handler;
        }

        public static void RemoveSupportedEvent(string moduleName, string eventKey, EventModuleHandler handler)
        {
            var key = Key(moduleName, eventKey);
            if (s_handlers.TryGetValue(key, out var handlers))
            {
                s_handlers[key] = handlers - handler;
            }
        }

        private static string Key(string moduleName, string eventKey) => moduleName + "|" + eventKey;

        internal static void Raise(string moduleName, string eventKey, object sender, EventArgs e)
        {
            if (s_handlers.TryGetValue(Key(moduleName, eventKey), out var handlers))
            {
                handlers?.Invoke(eventKey, sender, e);
            }
        }
    }
}
