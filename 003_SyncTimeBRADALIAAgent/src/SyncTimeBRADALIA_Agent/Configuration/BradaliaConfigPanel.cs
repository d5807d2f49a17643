using System.Windows.Forms;
using SyncTimeDevices;
using SyncTimeBRADALIA_Agent.Extentions;

namespace SyncTimeBRADALIA_Agent.Configuration
{
    public partial class BradaliaConfigPanel : ConfigPanel
    {
        private BradaliaConfiguration _config;

		private BradaliaConfigNode _configNode;


        public BradaliaConfigPanel()
        {
			InitializeComponent();

		    ProtocolComboBox.BindToEnum<BradaliaProtocol>(BradaliaConfigurationBindingSource, "Protocol");
            SynchModeComboBox.BindToEnum<BradaliaSynchMode>(BradaliaConfigurationBindingSource, "SynchMode");

			ProtocolComboBox.SelectedIndexChanged += (s, e) => UpdateProtocolVisible();
			SynchModeComboBox.SelectedIndexChanged += (s, e) => UpdateSynchModeVisible();
		    RefreshComPortButton.Click += (s, e) => RefreshComPort();
        
            UpdateProtocolVisible();
			UpdateSynchModeVisible();

            RefreshComPort();

            int[] baudrates = new[] { 4800, 9600, 19200, 38400, 57600, 115200 };
			BaudrateComboBox.DataSource = baudrates;
		    // ComboBox has no SelectedItemChanged event, so the rate is written when the box is validated.
		    BaudrateComboBox.DataBindings.Add("SelectedItem", BradaliaConfigurationBindingSource, "ComBaudrate", false, DataSourceUpdateMode.OnValidation);
            
            ParityComboBox.BindToEnum<System.IO.Ports.Parity>(BradaliaConfigurationBindingSource, "ComParity");

			// Binds a default configuration so the controls hold values before SetConfiguration or
			// SetConfigNode replaces it.
			SetConfiguration(new BradaliaConfiguration());
		}

        private void UpdateProtocolVisible()
        {
			// SelectedItem is null before binding fills the list, so IEC101 is assumed and
			// the serial and ASDU panels show by default.
			BradaliaProtocol protocol = ProtocolComboBox.SelectedItem == null
										? BradaliaProtocol.IEC101
										: (BradaliaProtocol)ProtocolComboBox.SelectedValue;

			// Serial and ASDU panels show only for IEC101; every other protocol shows the
			// Ethernet and timeout panels instead.
			SerialConnectionTableLayoutPanel.Visible = protocol == BradaliaProtocol.IEC101;
            AsduTableLayoutPanel.Visible = protocol == BradaliaProtocol.IEC101;
            EthernetConnectionTableLayoutPanel.Visible = protocol != BradaliaProtocol.IEC101;
            TimeoutsTableLayoutPanel.Visible = protocol != BradaliaProtocol.IEC101;
        }

		private void UpdateSynchModeVisible()
        {
			BradaliaSynchMode synchMode = SynchModeComboBox.SelectedItem == null
										? BradaliaSynchMode.Periodic
										: (BradaliaSynchMode)SynchModeComboBox.SelectedValue;

			PeriodicSynchTableLayoutPanel.Visible = synchMode == BradaliaSynchMode.Periodic;
			// Only Threshold shows the threshold panel; a mode that is neither Periodic nor Threshold
			// hides both panels.
			ThresholdTableLayoutPanel.Visible = synchMode == BradaliaSynchMode.Threshold;
		}

		private void RefreshComPort()
		{
			var comPortNames = System.IO.Ports.SerialPort.GetPortNames();
			
			ComPortComboBox.DataSource = comPortNames;
			// Bindings are cleared before re-adding so repeated refreshes keep exactly one ComPort
			// binding on SelectedItem; it is re-added after the new DataSource so it selects
			// within the fresh port list.
			for (int counter = (ComPortComboBox.DataBindings.Count - 1); counter >= 0; counter--)
            {
                ComPortComboBox.DataBindings.RemoveAt(counter);
            }
			ComPortComboBox.DataBindings.Add("SelectedItem", BradaliaConfigurationBindingSource, "ComPort", false, DataSourceUpdateMode.OnValidation);
		}



        public void SetConfiguration(BradaliaConfiguration config)
        {
            _config = config;
			BradaliaConfigurationBindingSource.Clear();
			BradaliaConfigurationBindingSource.Add(_config);		
		}

		public override void SetConfigNode(ConfigNode node)
		{
			// Throws InvalidCastException unless node is an BradaliaConfigNode.
			_configNode = (BradaliaConfigNode) node;
			BradaliaConfigurationBindingSource.Clear();
			BradaliaConfigurationBindingSource.Add(_configNode.Configuration);
		}
	}
}
