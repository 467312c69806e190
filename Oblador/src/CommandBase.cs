/*
 * Command objects hold an optional callback and an Enabled flag whose setter raises EnabledChanged
 * only on an actual change. Command<T> passes one argument to its callback and Command passes
 * none; Execute does nothing when no callback is set.
 */
using System;

namespace Oblador
{
    public abstract class CommandBase
    {
        bool enabled;
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    if (EnabledChanged != null)
                        EnabledChanged(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler EnabledChanged;
    }

    public class Command<T> : CommandBase
    {
        public Action<T> ExecuteAction { get; set; }
        public void Execute(T parametr)
        {
            if (ExecuteAction != null)
                ExecuteAction(parametr);
        }
    }

    public class Command : CommandBase
    {
        public virtual Action ExecuteAction { get; set; }
        public virtual void Execute()
        {
            if (ExecuteAction != null)
                ExecuteAction();
        }

        /// <summary>
        /// Matches the EventHandler signature, so it can be subscribed directly to any such event.
        /// </summary>
        public void Execute(object sender, EventArgs e)
        {
            Execute();
        }

    }
}
