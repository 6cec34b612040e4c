using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELDEBEX.Client.Framework
{
    /// <summary>A UserControl that is a module: it answers the actions added for it and raises its events.</summary>
    public class BaseUserControl : UserControl, IModule
    {
        private readonly Dictionary<string, (ActionModuleHandler Handler, bool OnUIThread)> m_actions =
            new Dictionary<string, (ActionModuleHandler, bool)>();

        public bool IsPrimary { get; internal set; }

        /// <summary>The name the registry created the module under.</summary>
        internal string ModuleName { get; set; }

        /// <summary>Where a module adds its actions and events.</summary>
        public virtual void RegisterHandlers()
        {
        }

        /// <summary>Adds the handler for an action key; with invokeOnUIThread it runs on the thread that owns the control.</summary>
        protected void AddSupportedAction(string key, ActionModuleHandler handler, bool invokeOnUIThread = true)
        {
            m_actions[key] = (handler, invokeOnUIThread);
        }

        public EventArgs PerformAction(string key, object sender, EventArgs e)
        {
            if (!m_actions.TryGetValue(key, out var action))
            {
                return null;
            }
            if (action.OnUIThread && InvokeRequired)
            {
                return (EventArgs) Invoke(action.Handler, key, sender, e);
            }
            return action.Handler(key, sender, e);
        }

        public void ShowUI(bool focus, Control parent, bool fill = true)
        {
            Parent = parent;
            Dock = fill ? DockStyle.Fill : DockStyle.None;
            Show();
            if (focus)
            {
                Focus();
            }
        }

        public void HideUI() => Hide();

        public void RaiseSupportedEvent(string key, object sender, EventArgs e) => Framework.Events.Raise(ToString(), key, sender, e);

        public override string ToString() => ModuleName ?? base.ToString();
    }
}
