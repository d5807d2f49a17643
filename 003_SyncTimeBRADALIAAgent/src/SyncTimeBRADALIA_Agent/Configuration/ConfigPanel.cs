/*
 * Base editor control for a config node; derived panels must override SetConfigNode and ResetView.
 */
using System;
using System.Windows.Forms;

namespace SyncTimeBRADALIA_Agent.Configuration
{
    public class ConfigPanel : UserControl
    {
        /// <summary>
        /// Throwing here makes a missing override fail on its first call.
        /// </summary>
        public virtual void SetConfigNode(ConfigNode node)
        {
            throw new InvalidOperationException("Method must be overridden in derived class");
        }

        public virtual void ResetView()
        {
            throw new InvalidOperationException("Method must be overridden in derived class");
        }

        private void InitializeComponent()
        {
            this.AutoScroll = true;
        }
    }
}
