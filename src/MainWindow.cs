/*
 * Runs a serial firmware-upgrade window for a radio, sensor or dongle. The device radio buttons
 * pick the communication and firmware objects. The Open, Start and Bootload buttons drive those
 * objects, and results come back through HandleResult. Each successful result sends the next
 * firmware packet until the file runs out, then the end command and CRC are sent. Which controls
 * are enabled comes from a table of UI states, and ChangeUiState keeps the previous state so that
 * a failed or finished operation can return to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using UpgradeUtility.Domain;
using UpgradeUtility.DataSource;

namespace UpgradeUtility
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Remote and dongle states differ mainly in whether the remote-number box and bootload
        /// button are usable; UPGRADING disables every listed control.
        /// </summary>
        private enum UiState { DISCONNECTED_REMOTE, DISCONNECTED_DONGLE, CONNECTED_REMOTE, CONNECTED_DONGLE, UPGRADING };

        /// <summary>
        /// One row of a UI-state table, giving the Enabled value to apply to one control.
        /// </summary>
        private struct ElementState
        {
            public Control Control;
            public bool Enabled;
        };

        /// <summary>
        /// Maps each UiState to the Enabled settings of the same nine controls; the progress bar is
        /// handled separately in ChangeUiState.
        /// </summary>
        private Dictionary<UiState, ElementState[]> uiStates;

        /// <summary>
        /// True from the moment the upgrade start is sent until the upgrade ends or fails;
        /// HandleResult only sends packets while it is set.
        /// </summary>
        private bool inProgress = false;
        private UiState currentUiState = UiState.DISCONNECTED_REMOTE;
        /// <summary>
        /// State to return to after an upgrade or bootload attempt, set by ChangeUiState to
        /// whatever state was current before the last change.
        /// </summary>
        private UiState previousUiState = UiState.DISCONNECTED_REMOTE;

        private IDomainLayer domainLayer;
        private IDataSourceLayer dataSourceLayer;
        private ICommunication communication;
        private IFirmware firmware;

        /// <summary>
        /// Passed with every start, data and end call so the communication layer knows the target
        /// device type.
        /// </summary>
        private selectedDevice whichDeviceSelected;

        public MainWindow(IDomainLayer domainLayer, IDataSourceLayer dataSourceLayer)
        {
            this.domainLayer = domainLayer;
            this.dataSourceLayer = dataSourceLayer;

            // Must run before the tables below are built, because the controls they reference are
            // created here and are null until then.
            InitializeComponent();

            ElementState[] disconnectedRemoteGroup =
            {
                new ElementState {Control = openCloseButton, Enabled = true},
                new ElementState {Control = startButton, Enabled = false},
                new ElementState {Control = remoteNumberNumeric, Enabled = true},
                new ElementState {Control = upgradePathTextBox, Enabled = true},
                new ElementState {Control = upgradePathButton, Enabled = true},
                new ElementState {Control = bootloadButton, Enabled = false},
                new ElementState {Control = refreshButton, Enabled = true},
                new ElementState {Control = comPortComboBox, Enabled = true},
                new ElementState {Control = deviceGroupBox, Enabled = true},
            };

            ElementState[] connectedRemoteGroup =
            {
                new ElementState {Control = openCloseButton, Enabled = true},
                new ElementState {Control = startButton, Enabled = true},
                new ElementState {Control = remoteNumberNumeric, Enabled = true},
                new ElementState {Control = upgradePathTextBox, Enabled = true},
                new ElementState {Control = upgradePathButton, Enabled = true},
                new ElementState {Control = bootloadButton, Enabled = true},
                new ElementState {Control = refreshButton, Enabled = false},
                new ElementState {Control = comPortComboBox, Enabled = false},
                new ElementState {Control = deviceGroupBox, Enabled = false},
            };

            ElementState[] disconnectedDongleGroup =
            {
                new ElementState {Control = openCloseButton, Enabled = true},
                new ElementState {Control = startButton, Enabled = false},
                new ElementState {Control = remoteNumberNumeric, Enabled = false},
                new ElementState {Control = upgradePathTextBox, Enabled = true},
                new ElementState {Control = upgradePathButton, Enabled = true},
                new ElementState {Control = bootloadButton, Enabled = false},
                new ElementState {Control = refreshButton, Enabled = true},
                new ElementState {Control = comPortComboBox, Enabled = true},
                new ElementState {Control = deviceGroupBox, Enabled = true},
            };

            ElementState[] connectedDongleGroup =
            {
                new ElementState {Control = openCloseButton, Enabled = true},
                new ElementState {Control = startButton, Enabled = true},
                new ElementState {Control = remoteNumberNumeric, Enabled = false},
                new ElementState {Control = upgradePathTextBox, Enabled = true},
                new ElementState {Control = upgradePathButton, Enabled = true},
                new ElementState {Control = bootloadButton, Enabled = false},
                new ElementState {Control = refreshButton, Enabled = false},
                new ElementState {Control = comPortComboBox, Enabled = false},
                new ElementState {Control = deviceGroupBox, Enabled = false},
            };

            // Disables every control in the table so nothing can be changed while a transfer or
            // bootload is running.
            ElementState[] upgradingGroup =
            {
                new ElementState {Control = openCloseButton, Enabled = false},
                new ElementState {Control = startButton, Enabled = false},
                new ElementState {Control = remoteNumberNumeric, Enabled = false},
                new ElementState {Control = upgradePathTextBox, Enabled = false},
                new ElementState {Control = upgradePathButton, Enabled = false},
                new ElementState {Control = bootloadButton, Enabled = false},
                new ElementState {Control = refreshButton, Enabled = false},
                new ElementState {Control = comPortComboBox, Enabled = false},
                new ElementState {Control = deviceGroupBox, Enabled = false},
            };

            uiStates = new Dictionary<UiState, ElementState[]>
            {
                {UiState.DISCONNECTED_REMOTE, disconnectedRemoteGroup},
                {UiState.CONNECTED_REMOTE, connectedRemoteGroup},
                {UiState.DISCONNECTED_DONGLE, disconnectedDongleGroup},
                {UiState.CONNECTED_DONGLE, connectedDongleGroup},
                {UiState.UPGRADING, upgradingGroup},
            };
        }

        private void UpgradePathButton_Click(object sender, EventArgs e)
        {
            DialogResult result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                upgradePathTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Closes the current communication and firmware objects before ending the application;
        /// both are set when the form loads, so they are not null here.
        /// </summary>
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            communication.Close();
            firmware.Close();

            Application.Exit();
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutBox().ShowDialog();
        }

        private void OpenCloseButton_Click(object sender, EventArgs e)
        {
            // Acts as a toggle: closes the port when it is open and opens the selected port
            // otherwise, relabelling the button each time.
            if (communication.IsOpen())
            {
                // The UI still moves to a disconnected state when closing throws; an IOException
                // is ignored and any other error is only reported.
                try
                {
                    communication.Close();
                }
                catch (IOException)
                {
                    // don't care, on closing stuff
                }
                catch (Exception)
                {
                    MessageBox.Show("Error closing COM port", "COM Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                openCloseButton.Text = "Open";

                // Radio and sensor share the remote states, which keep the remote-number box
                // enabled; otherwise the dongle is selected.
                if (radioRadioButton.Checked || sensorRadioButton.Checked)
                {
                    ChangeUiState(UiState.DISCONNECTED_REMOTE);
                }
                else
                {
                    ChangeUiState(UiState.DISCONNECTED_DONGLE);
                }
            }
            else
            {
                try
                {
                    // The combo box text is the port name chosen after Refresh, or empty when no
                    // port was found.
                    communication.SetCommunicationDevice(comPortComboBox.Text);
                    communication.Open();

                    openCloseButton.Text = "Close";

                    if (radioRadioButton.Checked || sensorRadioButton.Checked)
                    {
                        ChangeUiState(UiState.CONNECTED_REMOTE);
                    }
                    else
                    {
                        ChangeUiState(UiState.CONNECTED_DONGLE);
                    }
                }
                catch (Exception)
                {
                    // On failure the button text and UI state stay as they were, so the user can
                    // retry.
                    MessageBox.Show("Error opening COM port", "COM Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Starts an upgrade. If the firmware file fails to open or the start command hits an
        /// IOException, it closes the firmware and restores the earlier state. Otherwise the
        /// device's replies arrive in HandleResult.
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e)
        {
            progressBar.Value = 0;
            // Sets previousUiState to the connected state, so the ChangeUiState(previousUiState)
            // calls below and in HandleResult go back there, e.g. CONNECTED_REMOTE -> UPGRADING ->
            // CONNECTED_REMOTE.
            ChangeUiState(UiState.UPGRADING);

            try
            {
                firmware.SetSource(upgradePathTextBox.Text);
                firmware.Open();
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                MessageBox.Show("Unable to open firmware file.", "File Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                firmware.Close();
                ChangeUiState(previousUiState);
                return;
            }
            
            // Set before the start command so that the first result callback sends the first
            // packet instead of ending the operation.
            inProgress = true;
            
            try
            {
                // The NumericUpDown keeps its default range of 0 to 100 with a starting value of
                // 1, so the cast to byte does not lose digits.
                communication.StartUpgrade((byte)remoteNumberNumeric.Value, whichDeviceSelected);
            }
            catch (IOException)
            {
                MessageBox.Show("Unable to send upgrade start. COM port is busy.", "COM Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                inProgress = false;
                firmware.Close();
                ChangeUiState(previousUiState);
            }
        }

        /// <summary>
        /// Result callback registered with the communication object; the UI changes it makes go
        /// through Invoke, which runs them on the form's thread.
        /// </summary>
        private void HandleResult(bool success)
        {
            // Reached after a bootload request or after the upgrade has finished or failed; it
            // only restores the state shown before the operation.
            if (!inProgress)
            {
                this.Invoke((MethodInvoker) delegate
                {
                    ChangeUiState(previousUiState);
                });
                
                return;
            }
            
            if (success)
            {
                try
                {
                    // The end of the firmware data is signalled by GetNextPacket throwing
                    // ArgumentOutOfRangeException, which is handled below as completion.
                    FirmwarePacket firmwarePacket = firmware.GetNextPacket();
                    communication.UpgradeData(firmwarePacket.Address, firmwarePacket.Data, whichDeviceSelected);

                    // Invoke waits for the progress bar update before returning to the caller of
                    // the callback.
                    this.Invoke((MethodInvoker) delegate
                    {
                        progressBar.Value = firmware.PercentComplete();
                    });
                }
                catch (ArgumentOutOfRangeException)
                {
                    // done
                    inProgress = false;
                    // Sends the end command with the firmware CRC. inProgress is already false, so
                    // the next result callback only restores the earlier UI state.
                    communication.UpgradeEnd(firmware.GetCrc(), whichDeviceSelected);
                    firmware.Close();
                    MessageBox.Show("Firmware Upgrade Complete.", "Firmware Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception)
                {
                    MessageBox.Show("Error sending data to device.", "Upgrade Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // Closing the firmware, restoring the UI and clearing inProgress are done
                    // together on the form's thread.
                    this.Invoke((MethodInvoker) delegate
                    {
                        firmware.Close();
                        ChangeUiState(previousUiState);
                        inProgress = false;
                    });
                }
            }
            else
            {
                MessageBox.Show("Error upgrading device.", "Upgrade Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                this.Invoke((MethodInvoker) delegate
                {
                    firmware.Close();
                    ChangeUiState(previousUiState);
                    inProgress = false;
                });
            }
        }

        /// <summary>
        /// Runs when a device button changes. It closes any open port and firmware and swaps in the
        /// communication and firmware objects for the checked device. A radio or sensor uses the
        /// OTA communication, and a dongle uses the TI communication and dongle firmware.
        /// </summary>
        private void RadioButtons_CheckedChanged(object sender, EventArgs e)
        {
            if (communication != null)
            {
                communication.Close();
            }

            if (firmware != null)
            {
                firmware.Close();
            }

            if (radioRadioButton.Checked)
            {
                whichDeviceSelected = selectedDevice.selectedDevice_RADIO;
                communication = domainLayer.GetOtaCommunication();
                firmware = dataSourceLayer.GetRemoteRadioFirmware();
                ChangeUiState(UiState.DISCONNECTED_REMOTE);
            }
            else if (sensorRadioButton.Checked)
            {
                whichDeviceSelected = selectedDevice.selectedDevice_SENSOR;
                communication = domainLayer.GetOtaCommunication();
                firmware = dataSourceLayer.GetRemoteSensorFirmware();
                ChangeUiState(UiState.DISCONNECTED_REMOTE);
            }
            else if (dongleRadioButton.Checked)
            {
                whichDeviceSelected = selectedDevice.selectedDevice_DONGLE;
                communication = domainLayer.GetTiCommunication();
                firmware = dataSourceLayer.GetDongleFirmware();
                ChangeUiState(UiState.DISCONNECTED_DONGLE);
            }

            // Each time this handler runs, HandleResult is registered on whichever communication
            // object is now current.
            communication.AddResultDelegate(HandleResult);
        }

        /// <summary>
        /// The result of the bootloader request comes back through HandleResult with inProgress
        /// false, which restores the state that was current before this call.
        /// </summary>
        private void BootloadButton_Click(object sender, EventArgs e)
        {
            ChangeUiState(UiState.UPGRADING);
            communication.EnterBootloader();
        }

        /// <summary>
        /// Fills the port list from the current communication object, so it needs the object that
        /// the device buttons set up.
        /// </summary>
        private void RefreshButton_Click(object sender, EventArgs e)
        {
            // can't use AutoComplete property because it caused issues with the ComboBox 
            comPortComboBox.Items.Clear();

            String[] communicationDevices = communication.GetCommunicationDevices();
            foreach (String device in communicationDevices)
            {
                comPortComboBox.Items.Add(device);
            }

            // The list is sorted, so index 0 is the first port name in sort order; with no ports
            // the selection is cleared and the text is empty.
            if (comPortComboBox.Items.Count > 0)
            {
                comPortComboBox.SelectedIndex = 0;
            }
            else
            {
                comPortComboBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Checking the radio button raises CheckedChanged, which creates the communication and
        /// firmware objects. This has to happen before Refresh, because Refresh asks the
        /// communication object for port names.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // triggers the Radio button to be checked, which sets things up
            radioRadioButton.Checked = true;
            whichDeviceSelected = selectedDevice.selectedDevice_RADIO;
            refreshButton.PerformClick();

            ChangeUiState(UiState.DISCONNECTED_REMOTE);
        }

        /// <summary>
        /// Applies the Enabled values in the state's table, shows the progress bar only while
        /// upgrading, and shifts the current state into previousUiState.
        /// </summary>
        private void ChangeUiState(UiState state)
        {
            ElementState[] elementStates;
            // Every UiState value has an entry in the table, so the lookup finds an array for any
            // state passed here.
            uiStates.TryGetValue(state, out elementStates);

            foreach (ElementState elementState in elementStates)
            {
                elementState.Control.Enabled = elementState.Enabled;
            }

            if (state == UiState.UPGRADING)
            {
                progressBar.Visible = true;
            }
            else
            {
                progressBar.Visible = false;
            }

            // Restoring with ChangeUiState(previousUiState) also records UPGRADING as the new
            // previous state, e.g. UPGRADING -> CONNECTED_DONGLE leaves previousUiState at
            // UPGRADING.
            previousUiState = currentUiState;
            currentUiState = state;
        }

        private void comPortComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
