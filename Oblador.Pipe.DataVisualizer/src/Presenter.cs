/*
 * Connects the visualizer form to a sensor. The constructor binds form events and command actions
 * and restores the saved layout and time scale; the sensor itself is only created once the form is
 * shown. Pressure and temperature readings from the sensor go to the view as they arrive. Opening
 * a document starts reading on the saved port, and closing the document or the form stops it.
 * Closing the form also saves the layout and scale.
 */
using System;
using System.Windows.Forms;
using Oblador.Controls.ProgressWorker;
using Oblador.Sensor15;
using Oblador.Settings;
using Oblador.Tools;


namespace Oblador.Pipe.DataVisualizer
{
  internal class Presenter
  {
    private readonly VisualizerForm View;

    public static bool Mode = false;

    private IMspSensor Sensor;
    private ISensorPT sensorWrapper;


    // Other
    public Presenter(VisualizerForm view)
    {
      view.SetDocOpened(false);
      View = view;


      View.FormClosing    += View_FormClosing;
      View.Shown          += View_Shown;


      view.NewDoc.ExecuteAction      = NewDoc;
      view.CloseDoc.ExecuteAction    = CloseDoc;
      view.SensorConfig.ExecuteAction = SensorConfig;

      try
      {
        // A saved index outside the view's range is ignored, so the view keeps its current scale.
        view.ScaleIndex = Sets.Default.TimeScaleIndex;
      }
      catch (ArgumentOutOfRangeException)
      {
        ;// nothing
      }
      Sets.Default.Window.Load(view);
    }

    void View_Shown(object sender, EventArgs e)
    {
      // Sensor stays null until this point, so the document, config and closing handlers depend on
      // Shown having run first.
      Sensor = new Factory().CreateSensor();
      sensorWrapper = new SensorWrapper(Sensor);
      Sensor.PressureReaded += Sensor_PressureReaded;
      Sensor.TemperatureReaded += Sensor_TemperatureReaded;

      Sensor.Port.PortName = Sets.Default.PortName;

      SensorConfigForm form = new SensorConfigForm(Sensor as MspSensor);
      form.CanExitWithoutReading = false;
      form.ShowDialog();
    }

    void Sensor_TemperatureReaded(object sender, EventArgs e)
    {
      View.AddValueT(Sensor.ReadedTemperature);
    }

    void Sensor_PressureReaded(object sender, EventArgs e)
    {
      View.AddValue(Sensor.ReadedPressure);
    }


    // Sensor Gui
    void SensorConfig()
    {
      Sensor.Port.PortName = Sets.Default.PortName;
      using (SensorConfigForm form = new SensorConfigForm(Sensor as MspSensor))
        form.ShowDialog();
    }


    // File Gui 
    /// <summary>
    ///   Закрыть файл
    /// </summary>
    void CloseDoc()
    {
      Sensor.StopPressureReading();
      View.SetDocOpened(false);
    }

    /// <summary>
    /// Открыть файл
    /// </summary>
    void NewDoc()
    {
      // The port name is reread from settings on every open, not kept from when the form was
      // shown.
      Sensor.Port.PortName = Sets.Default.PortName;
      View.SetSensor(sensorWrapper, Sensor.ModeT);
      Sensor.StartPressureReading();
      View.SetDocOpened(true);
    }


    // Other
    private void View_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Reading is stopped before the settings are saved, even if no document is open.
      Sensor.StopPressureReading();

      Sets.Default.Window.Save(View);
      Sets.Default.TimeScaleIndex = View.ScaleIndex;
      Sets.Default.Save();
    }
  }
}
