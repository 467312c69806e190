/*
 * Unit tests for the chart, sensor and binding helpers. They cover range finding over chart
 * points, BCD and pressure-unit conversion, command enable events, enum binding in a combo box,
 * painting and clearing in the chart controls, and the sensor wrapper's ranges. Sensor objects are
 * built with MspSensor(false), and their properties are set directly, so no port is opened in
 * these tests. The form tests put controls on a shown Form so that binding and painting run as
 * they do in the program.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Oblador.Pipe;
using Oblador.Pipe.DataVisualizer;
using Oblador.Sensor15;
using Oblador.Tools;
using Xunit;
using ZedGraph;

// The sensor tests share one stand-in, and the forms one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Oblador.Pipe.DataVisualizer.Tests
{
    public class PartsTests
    {
        [Fact]
        public void GetRangeKeepsOnlyThePointsInsideTheWindowAndSkipsNaN()
        {
            PointPairList points = new PointPairList();
            points.Add(1, 100);
            points.Add(2, 5);
            points.Add(3, double.NaN);
            points.Add(4, 7);
            points.Add(5, -100);

            // The argument order is max, then min. The window is X 2..4, which keeps Y 5, NaN
            // (skipped) and 7, so the result is Min 5 and Max 7. The points at X 1 and X 5 would
            // otherwise widen the range.
            Range range = Tools.GetRange(points, 4, 2);

            Assert.Equal(5, range.Min);
            Assert.Equal(7, range.Max);
        }

        [Fact]
        public void BcdConverterReadsItsExampleAndKeepsTheSign()
        {
            Assert.Equal(1.5, BcdConverter.FromBcd(new byte[] { 0x00, 0x50, 0x01, 0x08 }));
            // The round trip of a negative value checks that the sign survives ToBcd and FromBcd.
            Assert.Equal(-2.5, BcdConverter.FromBcd(BcdConverter.ToBcd(-2.5)));
        }

        [Fact]
        public void UnitConverterConvertsUnitsAndPercentOfTheRange()
        {
            PressureRange range = new PressureRange(0, 10, PressureUnit.MPa);

            // 100 kPa equals 1 bar. Over a 0..10 MPa range, 50 % is 5 MPa, and 5 MPa converts back
            // to 50 %. Each value is compared to 9 decimal places.
            Assert.Equal(1, UnitConverter.Convert(PressureUnit.kPa, PressureUnit.bar, 100, range), 9);
            Assert.Equal(5, UnitConverter.Convert(PressureUnit.percent, PressureUnit.MPa, 50, range), 9);
            Assert.Equal(50, UnitConverter.Convert(PressureUnit.MPa, PressureUnit.percent, 5, range), 9);
        }

        [Fact]
        public void EnabledChangedIsRaisedOnlyOnARealChange()
        {
            Command command = new Command();
            int changes = 0;
            command.EnabledChanged += (sender, e) => changes++;

            command.Enabled = true;
            command.Enabled = true;
            command.Enabled = false;

            // The first true counts as a change and the repeated true does not, so a new Command
            // starts disabled.
            Assert.Equal(2, changes);
        }

        [Fact]
        public void BindEnumListsTheDescriptionsAndSetsTheBoundProperty()
        {
            MspSensor sensor = new MspSensor(false) { OutputUnit = PressureUnit.kPa };
            using (Form form = new Form())
            {
                ComboBoxEnum box = new ComboBoxEnum();
                form.Controls.Add(box);
                form.Show();

                // A property name the object lacks is rejected.
                Assert.Throws<ArgumentException>(() => box.BindEnum(sensor, "NoSuchProperty"));
                box.BindEnum(sensor, "OutputUnit");
                Assert.Equal(new[] { "Па", "kПа", "MПа", "bar", "psi", "кгс/см2", "мм.рт.ст", "%" },
                    box.Items.Cast<ComboBoxEnum.Pair>().Select(pair => pair.Text));

                // Index 6 is "мм.рт.ст" in the list above. ValidateChildren then writes the
                // selection back to the bound property.
                box.SelectedIndex = 6;
                form.ValidateChildren();
                Assert.Equal(PressureUnit.mmHg, sensor.OutputUnit);
            }
        }

        [Fact]
        public void MyZedGraphRaisesAfterPaintAfterDrawingItsImage()
        {
            using (myZedGraph graph = new myZedGraph { Size = new Size(300, 200), TransparentImage = new Bitmap(20, 20) })
            using (Bitmap bitmap = new Bitmap(300, 200))
            {
                int painted = 0;
                graph.AfterPaint += (sender, e) => painted++;
                graph.DrawToBitmap(bitmap, new Rectangle(0, 0, 300, 200));
                // DrawToBitmap paints the control once, so AfterPaint must fire exactly once.
                Assert.Equal(1, painted);
            }
        }

        [Fact]
        public void DpsViewerClearValuesEmptiesThePressureCurveAndTexts()
        {
            using (Form form = new Form())
            {
                DpsViewer viewer = new DpsViewer();
                form.Controls.Add(viewer);
                form.Show();
                viewer.SetSensor(new SensorWrapper(new MspSensor(false) { RangeP = new PressureRange(0, 10, PressureUnit.bar), RangeT = new TemperatureRange(-40, 85) }), true);
                viewer.TimeScale = TimeSpan.FromMinutes(10);
                viewer.AddValue(5);
                // Lets pending messages run before the font change and the clearing.
                Application.DoEvents();
                viewer.SetFontFamily(FontFamily.GenericMonospace);

                viewer.ClearValues();

                // The inner controls are reached by name, searching all levels of children.
                ZedGraphControl graph = (ZedGraphControl)viewer.Controls.Find("GraphControl", true)[0];
                Assert.Equal(0, graph.GraphPane.CurveList[0].Points.Count);
                Assert.Equal("", viewer.Controls.Find("tbUnit", true)[0].Text);
                Assert.Equal(FontFamily.GenericMonospace.Name, viewer.Controls.Find("tbValue", true)[0].Font.FontFamily.Name);
            }
        }

        [Fact]
        public void SensorWrapperGivesThePressureRangeInTheOutputUnit()
        {
            MspSensor sensor = new MspSensor(false) { RangeP = new PressureRange(0, 250, PressureUnit.kPa), OutputUnit = PressureUnit.percent };
            SensorWrapper wrapper = new SensorWrapper(sensor);

            // A 0..250 kPa range in percent is 0..100.
            Assert.Equal(0, wrapper.RangeDownP);
            Assert.Equal(100, wrapper.RangeUpP);
            Assert.Equal("%", wrapper.Unit);

            // The wrapper asks the sensor on every read, so the new unit shows at once: 250 kPa
            // becomes 2.5 bar.
            sensor.OutputUnit = PressureUnit.bar;
            Assert.Equal(2.5f, wrapper.RangeUpP);
            Assert.Equal("bar", wrapper.Unit);
        }
    }
}
