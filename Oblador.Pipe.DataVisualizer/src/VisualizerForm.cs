using System;
using System.Windows.Forms;

namespace Oblador.Pipe.DataVisualizer
{
  /// <summary>
  /// The main window: the big digits and the chart, the commands and the chart's time window.
  /// </summary>
  public partial class VisualizerForm : Form
  {
    /// <summary>
    /// The chart's time windows, in the order of cbScale's items.
    /// </summary>
    private readonly TimeSpan[] scales = { TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(10),
      TimeSpan.FromMinutes(30), TimeSpan.FromHours(1), TimeSpan.FromHours(3) };
    private bool modeT;

    public readonly Command NewDoc = new Command();
    public readonly Command CloseDoc = new Command();
    public readonly Command SensorConfig = new Command();

    public VisualizerForm()
    {
      InitializeComponent();

      Bind(btnNewDoc, NewDoc);
      Bind(btnCloseDoc, CloseDoc);
      Bind(btnSensorConfig, SensorConfig);

      ScaleIndex = 2;
    }

    private static void Bind(ToolStripItem item, Command command)
    {
      item.Enabled = command.Enabled;
      item.Click += command.Execute;
      command.EnabledChanged += (sender, e) => item.Enabled = command.Enabled;
    }

    public void SetDocOpened(bool opened)
    {
      NewDoc.Enabled = !opened;
      SensorConfig.Enabled = !opened;
      CloseDoc.Enabled = opened;
    }

    /// <summary>
    /// The index of the chart's time window; one outside the list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int ScaleIndex
    {
      get { return cbScale.SelectedIndex; }
      set
      {
        if (value < 0 || value >= scales.Length)
        {
          throw new ArgumentOutOfRangeException("value");
        }
        cbScale.SelectedIndex = value;
      }
    }

    private void cbScale_SelectedIndexChanged(object sender, EventArgs e)
    {
      dpsViewer.TimeScale = scales[cbScale.SelectedIndex];
      dpsViewer.UpdateGraph(modeT);
    }

    public void SetSensor(ISensorPT sensor, bool modeT)
    {
      this.modeT = modeT;
      dpsViewer.SetSensor(sensor, modeT);
    }

    public void AddValue(double value)
    {
      dpsViewer.AddValue(value);
    }

    public void AddValueT(double value)
    {
      dpsViewer.AddValueT(value);
    }
  }
}
