/*
 * Configuration tree nodes, each pairing a display name with an optional editor panel type. The
 * constructor checks that type up front so CreatePanel can later build the panel by reflection.
 * IsAssignableFrom matches an existing panel to a node, and two concrete nodes each add a device
 * configuration property.
 */
using System;
using System.Drawing;
using System.Reflection;
using SyncTimeDevices;

namespace SyncTimeBRADALIA_Agent.Configuration
{
    public abstract class ConfigNode
    {
        private readonly Type _configPanelType;

        public virtual string Name { get; private set; }

        /// <summary>
        /// Each read builds a new blank 16x16 bitmap; being virtual, a subclass can supply its own
        /// icon.
        /// </summary>
        public virtual Image Image
        {
            get
            {
                //  По умолчанию: изображение размером 
                //  16x16 с полностью прозрачным цветом
                return new Bitmap(16, 16);
            }
        }

        public bool Visible { get; set; }

        protected ConfigNode(string name, Type configPanelType)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Name must not be null or empty", "name");
            }

            // A null panel type is accepted and means the node has no editor. IsSubclassOf rejects
            // ConfigPanel itself, and GetConstructor with an empty array finds only a public
            // parameterless constructor.
            if (configPanelType != null)
            {
                if (!configPanelType.IsSubclassOf(typeof(ConfigPanel)))
                {
                    throw new ArgumentException("Specified type is not a subclass of ConfigNodeEditor",
                        "configPanelType");
                }
                if (configPanelType.GetConstructor(new Type[0]) == null)
                {
                    throw new ArgumentException(
                        "Specified type does not contain parameterless constructor", "configPanelType");
                }
            }

            _configPanelType = configPanelType;
            Name = name;
        }

        /// <summary>
        /// Returns null for a node without a panel type; otherwise it returns a new panel on each
        /// call.
        /// </summary>
        public virtual ConfigPanel CreatePanel()
        {
            if (_configPanelType == null)
            {
                return null;
            }
            return Activator.CreateInstance(_configPanelType) as ConfigPanel;
        }

        public virtual bool IsAssignableFrom(ConfigPanel panel)
        {
            if (panel == null)
            {
                return false;
            }
            // True when the panel's runtime type equals the node's panel type or is a base of it;
            // with no panel type this is false.
            return panel.GetType().IsAssignableFrom(_configPanelType);
        }
    }

    internal class BkvConfigNode : ConfigNode
    {
        public BkvConfiguration Configuration { get; set; }

		public BkvConfigNode()
            : base("БКВ", typeof (BkvConfigPanel))
        {
        }
    }

	public class BradaliaConfigNode : ConfigNode
    {
        public BradaliaConfiguration Configuration { get; set; }
        public BradaliaConfigNode()
            : base("ЭНКС", typeof (BradaliaConfigPanel))
        {
        }
    }
}
