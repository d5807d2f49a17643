/*
 * Edits one BkvConfiguration through a single BindingSource that the designer and constructor bind
 * the controls to. The constructor binds the enum combo boxes, baud rates and COM ports, then
 * loads a default configuration. SetConfiguration or SetConfigNode later swap in the object being
 * edited. Changing the synch mode shows the periodic group or the threshold group of time fields.
 */
using System.IO.Ports;
using System.Windows.Forms;
using SyncTimeDevices;
using SyncTimeBRADALIA_Agent.Extentions;

namespace SyncTimeBRADALIA_Agent.Configuration
{
    public partial class BkvConfigPanel : ConfigPanel
    {
        private BkvConfiguration _config;
        private BkvConfigNode _configNode;

        public BkvConfigPanel()
        {
            InitializeComponent();

            ProtocolComboBox.BindToEnum<BkvProtocol>(BkvConfigurationBindingSource, "Protocol");
            SynchModeComboBox.BindToEnum<BkvSynchMode>(BkvConfigurationBindingSource, "SynchMode");
            SynchModeComboBox.SelectedIndexChanged += (s, e) => UpdateSynchModeVisible();
            RefreshComPortButton.Click += (s, e) => RefreshComPort();
            // Runs before any configuration is bound, when the combo box may have no selection
            // yet.
            UpdateSynchModeVisible();

            RefreshComPort();

            var baudrates = new[] {4800, 9600, 19200, 38400, 56000, 115200};
            BaudrateComboBox.DataSource = baudrates;
            // ComboBox has no SelectedItemChanged event, so the rate is written when the box is validated.
            BaudrateComboBox.DataBindings.Add("SelectedItem", BkvConfigurationBindingSource, "ComBaudrate", false, DataSourceUpdateMode.OnValidation);

            ParityComboBox.BindToEnum<Parity>(BkvConfigurationBindingSource, "ComParity");

            // Gives the bound controls an object to show before any config node is set.
            SetConfiguration(new BkvConfiguration());
        }

        private void UpdateSynchModeVisible()
        {
            // With no selection the mode counts as Periodic, so the periodic group shows and the
            // threshold group is hidden.
            var synchMode = (SynchModeComboBox.SelectedItem == null)
                                ? BkvSynchMode.Periodic
                                : (BkvSynchMode) SynchModeComboBox.SelectedValue;

            PeriodicSynchTableLayoutPanel.Visible = synchMode == BkvSynchMode.Periodic;
            ThresholdTableLayoutPanel.Visible = synchMode == BkvSynchMode.Threshold;
        }

        private void RefreshComPort()
        {
            var comPorts = System.IO.Ports.SerialPort.GetPortNames();
            ComPortComboBox.DataSource = comPorts;
            // Old bindings are removed back to front so each refresh leaves exactly one
            // SelectedItem binding; adding a second binding for the same property would throw.
            for (var i = ComPortComboBox.DataBindings.Count - 1; i >= 0; --i)
            {
                ComPortComboBox.DataBindings.RemoveAt(i);
            }
            ComPortComboBox.DataBindings.Add("SelectedItem", BkvConfigurationBindingSource, "ComPort", false, DataSourceUpdateMode.OnValidation);
        }

        public void SetConfiguration(BkvConfiguration config)
        {
            _config = config;
            // Clearing before adding keeps exactly one item in the source, so the controls show
            // the new object.
            BkvConfigurationBindingSource.Clear();
            BkvConfigurationBindingSource.Add(_config);
        }

        public override void SetConfigNode(ConfigNode node)
        {
            // Throws InvalidCastException if the node is not a BkvConfigNode.
            _configNode = (BkvConfigNode) node;
            BkvConfigurationBindingSource.Clear();
            BkvConfigurationBindingSource.Add(_configNode.Configuration);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
