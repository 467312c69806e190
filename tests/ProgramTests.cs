/*
 * Drives the program's windows end to end through their named controls, talking to the sensor on
 * the port SensorTests reads from the environment, or to a ScriptedDevice that never answers.
 * Find, Click and Read locate controls by name anywhere in a form and press buttons with
 * PerformClick, so no user input is needed. The last test stores known settings, runs the real
 * entry point and steers it from a timer on the UI thread that advances a step counter each tick.
 * After the program exits, it reloads the settings to check what was saved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Oblador.Sensor15;
using Oblador.Settings;
using Xunit;
using ZedGraph;

namespace Oblador.Pipe.DataVisualizer.Tests
{
    /// <summary>
    /// The program's windows with the sensor stand-in, used through their controls.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void TheFirstSensorDialogClosesOnlyAfterASuccessfulRead()
        {
            // No reply is ever queued on this device, so a read through its port fails the way a
            // missing sensor does.
            using (SensorTests.ScriptedDevice silent = new SensorTests.ScriptedDevice())
            using (SensorConfigForm form = new SensorConfigForm(new MspSensor(false)) { CanExitWithoutReading = false })
            {
                form.Show();
                Read(form, silent.PortName);
                Assert.Equal("Датчик не отвечает", Find(form, "lbStatus").Text);
                Assert.Equal("-", Find(form, "lbSerial").Text);

                // CanExitWithoutReading is false and no read has succeeded yet, so Close must
                // leave the form open.
                form.Close();
                Assert.True(form.Visible);

                Read(form, SensorTests.SensorPort);
                Assert.NotEqual("-", Find(form, "lbSerial").Text);
                form.Close();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void TheSensorDialogWritesAnOutputUnitThatANewReadShows()
        {
            PressureUnit unit;
            using (SensorConfigForm form = new SensorConfigForm(new MspSensor(false)))
            {
                form.Show();
                Read(form, SensorTests.SensorPort);
                ComboBoxEnum box = (ComboBoxEnum)Find(form, "cbOutputUnit");
                // Picks whichever of psi and bar differs from the current unit, so the write
                // always changes the stored value; a box showing psi leads to bar.
                unit = PressureUnit.psi.Equals(box.SelectedValue) ? PressureUnit.bar : PressureUnit.psi;
                box.SelectedValue = unit;
                Click(form, "btnWrite");
                Assert.Equal("Записано в датчик", Find(form, "lbStatus").Text);
            }
            // A new form and sensor object hold nothing from the first one, so the unit shown here
            // can only come back from the device.
            using (SensorConfigForm form = new SensorConfigForm(new MspSensor(false)))
            {
                form.Show();
                Read(form, SensorTests.SensorPort);
                Assert.Equal(unit, ((ComboBoxEnum)Find(form, "cbOutputUnit")).SelectedValue);
            }
        }

        [Fact]
        public void TheProgramShowsReadingsUntilStopAndSavesTheScaleOnClose()
        {
            // The settings are saved before the program starts, so startScale must read 1 and the
            // window size starts empty.
            Sets.Default.PortName = SensorTests.SensorPort;
            Sets.Default.TimeScaleIndex = 1;
            Sets.Default.Window = new WindowSettings();
            Sets.Default.Save();

            DateTime deadline = DateTime.Now.AddSeconds(60);
            Exception failure = null;
            int step = 0, startScale = -1, stoppedAt = 0, waited = 0;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The timer stays stopped while a tick works and restarts only at the end, so
                // ticks never overlap; the return paths leave it stopped, which ends the polling.
                timer.Stop();
                try
                {
                    Assert.True(DateTime.Now < deadline, "timed out at step " + step);
                    SensorConfigForm dialog = Application.OpenForms.OfType<SensorConfigForm>().FirstOrDefault();
                    VisualizerForm view = Application.OpenForms.OfType<VisualizerForm>().First();
                    ToolStrip tools = (ToolStrip)Find(view, "toolStrip");
                    IPointList points = ((ZedGraphControl)Find(view, "GraphControl")).GraphPane.CurveList[0].Points;
                    double value;
                    // Step 0 waits for the startup sensor dialog, records the starting scale,
                    // reads the sensor and closes the dialog.
                    if (step == 0 && dialog != null)
                    {
                        startScale = view.ScaleIndex;
                        Read(dialog, SensorTests.SensorPort);
                        dialog.Close();
                        step++;
                    }
                    else if (step == 1 && dialog == null)
                    {
                        tools.Items["btnNewDoc"].PerformClick();
                        step++;
                    }
                    else if (step == 2 && points.Count >= 3 && double.TryParse(Find(view, "tbValue").Text, out value)
                        && double.TryParse(Find(view, "lbValueT").Text, out value) && Find(view, "lbValueT").Text != "00.0")
                    {
                        tools.Items["btnCloseDoc"].PerformClick();
                        stoppedAt = points.Count;
                        step++;
                    }
                    else if (step == 3 && ++waited == 5)
                    {
                        Assert.Equal(stoppedAt, points.Count);
                        Assert.True(tools.Items["btnNewDoc"].Enabled);
                        // The scale changes just before Close, so the reloaded 4 can only come
                        // from saving on close.
                        view.ScaleIndex = 4;
                        view.Close();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                    // Ending the message loop makes the entry point return, and the stored failure
                    // is asserted after it.
                    Application.Exit();
                    return;
                }
                timer.Start();
            };
            timer.Start();

            // Runs the program's Main on this thread; it returns once its message loop ends, after
            // view.Close or Application.Exit.
            typeof(Presenter).Assembly.EntryPoint.Invoke(null, null);

            Assert.Null(failure);
            Assert.Equal(1, startScale);
            // Reload reads the stored values, so the asserts see what the program saved rather
            // than the values set above.
            Sets.Default.Reload();
            Assert.Equal(4, Sets.Default.TimeScaleIndex);
            Assert.False(Sets.Default.Window.Size.IsEmpty);
        }

        static Control Find(Form form, string name)
        {
            // Searches nested controls too and takes the first match; an unknown name throws
            // IndexOutOfRangeException.
            return form.Controls.Find(name, true)[0];
        }

        static void Click(Form form, string button)
        {
            ((Button)Find(form, button)).PerformClick();
        }

        static void Read(Form form, string port)
        {
            Find(form, "cbPort").Text = port;
            Click(form, "btnRead");
        }
    }
}
