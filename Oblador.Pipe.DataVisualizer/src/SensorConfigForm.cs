/*
 * A dialog for one serial sensor. The user reads the sensor's attributes over the chosen port, and
 * then writes back the output unit, temperature mode and network settings. Each exchange with the
 * sensor runs inside ProgressWorker.Run, which runs it on a background thread while a modal wait
 * window is shown. It returns only after the exchange has ended. The read must come first: writing
 * stays disabled until a read succeeds. If CanExitWithoutReading is false, closing is also refused
 * until then.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Oblador.Controls.ProgressWorker;
using Oblador.Sensor15;

namespace Oblador.Pipe.DataVisualizer
{
  /// <summary>
  /// The sensor dialog: the serial port, reading the sensor's attributes and writing what a user
  /// may change.
  /// </summary>
  public partial class SensorConfigForm : Form
  {
    private readonly MspSensor sensor;
    /// <summary>
    /// Set only by a successful read and never cleared. It unlocks closing when
    /// CanExitWithoutReading is false.
    /// </summary>
    private bool readed;

    /// <summary>
    /// While false, the dialog does not close until a read has succeeded.
    /// </summary>
    public bool CanExitWithoutReading { get; set; }

    public SensorConfigForm(MspSensor sensor)
    {
      InitializeComponent();
      this.sensor = sensor;
      CanExitWithoutReading = true;

      cbPort.Items.AddRange(SerialPort.GetPortNames());
      cbPort.Text = Sets.Default.PortName;
    }

    private void btnRead_Click(object sender, EventArgs e)
    {
      // Copied here on the UI thread, because the lambda runs on the worker's background thread
      // and must not read the control.
      string portName = cbPort.Text;
      Exception error = ProgressWorker.Run(this, () =>
      {
        sensor.Port.PortName = portName;
        sensor.ReadAttr(true);
      });
      // The port name is remembered even when the read fails.
      Sets.Default.PortName = portName;
      if (error != null)
      {
        lbStatus.Text = error.Message;
        return;
      }

      readed = true;
      btnWrite.Enabled = true;
      lbSerial.Text = sensor.Serial.ToString();
      lbRangeP.Text = sensor.RangeP.ToString();
      lbRangeT.Text = sensor.RangeT.ToString();
      chkModeT.Checked = sensor.ModeT;
      chkNetworkMode.Checked = sensor.NetworkMode;
      nudSlaveId.Value = sensor.SlaveId;
      // The first successful read binds the box to the sensor's OutputUnit. Later reads only pull
      // the sensor's new value into the existing binding.
      if (cbOutputUnit.DataSource == null)
      {
        cbOutputUnit.BindEnum(sensor, "OutputUnit");
      }
      else
      {
        cbOutputUnit.DataBindings["SelectedValue"].ReadValue();
      }
      lbStatus.Text = "Датчик прочитан";
    }

    private void btnWrite_Click(object sender, EventArgs e)
    {
      // Pushes the chosen unit into the sensor before WriteAttr sends it.
      cbOutputUnit.DataBindings["SelectedValue"].WriteValue();
      sensor.ModeT = chkModeT.Checked;
      bool networkMode = chkNetworkMode.Checked;
      // The up-down control's maximum is 255, so the value fits a byte.
      byte slaveId = (byte)nudSlaveId.Value;
      // Compared with the sensor's values on the UI thread before the write. SetNetworkMode is
      // sent only when the mode or the slave id actually differs.
      bool networkChanged = networkMode != sensor.NetworkMode || slaveId != sensor.SlaveId;

      Exception error = ProgressWorker.Run(this, () =>
      {
        sensor.WriteAttr();
        if (networkChanged)
        {
          sensor.SetNetworkMode(networkMode, slaveId);
        }
      });
      lbStatus.Text = error != null ? error.Message : "Записано в датчик";
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void SensorConfigForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (!CanExitWithoutReading && !readed)
      {
        // Cancelling keeps the dialog open and shows why in the status label.
        e.Cancel = true;
        lbStatus.Text = "Сначала прочитайте датчик: без этого работа невозможна";
      }
    }
  }
}
