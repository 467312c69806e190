/*
 * Exercises the sensor classes against the device on SENSOR_PORT, whose stored attributes persist
 * from one test to the next, and against ScriptedDevice, a socat pseudo-terminal pair whose far
 * end replies only with bytes a test queues. Every sensor object gets its port name before its
 * first call. The tests cover attribute and coefficient round trips, unit conversion, slave
 * addressing, a device error code, and the exceptions for no reply, a bad sum and a short reply.
 * The network-mode test restores the device in a finally block, so later tests that send frames
 * without a slave id still reach it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Oblador.Sensor15;
using Xunit;

namespace Oblador.Pipe.DataVisualizer.Tests
{
    /// <summary>
    /// Through the sensor stand-in on SENSOR_PORT (stubs/with-sensor.sh), which keeps what is
    /// written across tests.
    /// </summary>
    public class SensorTests
    {
        /// <summary>
        /// Read once for all tests; ProgramTests uses the same port.
        /// </summary>
        public static readonly string SensorPort = Environment.GetEnvironmentVariable("SENSOR_PORT");

        [Fact]
        public void FullMspSensorWritesAndReadsBackItsAttributesAndCoefficients()
        {
            FullMspSensor sensor = new FullMspSensor();
            sensor.Port.PortName = SensorPort;
            sensor.ReadAttr();
            sensor.Serial = 0x01020304;
            sensor.RangeP = new PressureRange(-1.5, 16, PressureUnit.MPa);
            sensor.RangeT = new TemperatureRange(-20, 60);
            sensor.PressureAdcGain = AdcGain.x64;
            sensor.TemperatureAdcMode = AdcMode.Bipolar;
            sensor.ZeroShiftPersLimit = 7;
            sensor.OutputUnit = PressureUnit.bar;
            sensor.WriteAttr();
            // A sensor that never read the attributes writes coefficients only.
            FullMspSensor coef = new FullMspSensor();
            coef.Port.PortName = SensorPort;
            coef.Coefficients = new float[] { 1, 2, 3, 4, 5, 6, 7, 8, 9.5f, 0, 0, 0 };
            coef.WriteCoef();

            // A third object reads everything back, so the asserts compare what the device stored,
            // not what the writers hold.
            FullMspSensor read = new FullMspSensor();
            read.Port.PortName = SensorPort;
            read.ReadAttr();
            read.ReadAttr(true);
            read.ReadCoef();

            Assert.Equal(0x01020304u, read.Serial);
            Assert.True(sensor.RangeP.Equals(read.RangeP));
            Assert.True(sensor.RangeT.Equals(read.RangeT));
            Assert.Equal(AdcGain.x64, read.PressureAdcGain);
            Assert.Equal(AdcMode.Bipolar, read.TemperatureAdcMode);
            Assert.Equal(7, read.ZeroShiftPersLimit);
            Assert.Equal(PressureUnit.bar, read.OutputUnit);
            // xUnit compares the arrays element by element, so all twelve coefficients must match.
            Assert.Equal(coef.Coefficients, read.Coefficients);
        }

        [Fact]
        public void ReadPressureConvertsToTheOutputUnitAndReadsTheAdcCodes()
        {
            FullMspSensor sensor = new FullMspSensor();
            sensor.Port.PortName = SensorPort;
            sensor.ReadAttr(true);
            // With a 0 to 250 kPa range the first read comes back in kPa and the second in bar;
            // since 1 bar is 100 kPa, 120 kPa and 1.2 bar give 120 - 120 = 0, inside the ±1
            // allowed.
            sensor.RangeP = new PressureRange(0, 250, PressureUnit.kPa);
            sensor.OutputUnit = PressureUnit.kPa;
            sensor.WriteAttr();

            float kPa = sensor.ReadPressure();
            sensor.OutputUnit = PressureUnit.bar;
            float bar = sensor.ReadPressure();

            // The stand-in's pressure moves by well under 1 kPa between two reads.
            Assert.InRange(kPa, 10, 240);
            Assert.InRange(bar * 100 - kPa, -1, 1);
            // ReadPressure also fills PressureAdcCode, which the test checks without a separate
            // read.
            Assert.True(sensor.PressureAdcCode > 0);
            Assert.InRange(sensor.ReadTemperature(), 15, 25);
        }

        [Fact]
        public void AfterSetNetworkModeFramesCarryTheSlaveId()
        {
            MspSensor sensor = new MspSensor(false);
            sensor.Port.PortName = SensorPort;
            sensor.ReadAttr(true);
            // Puts the device in network mode with slave id 9; the finally block sets it back to
            // off with id 1.
            sensor.SetNetworkMode(true, 9);
            try
            {
                MspSensor addressed = new MspSensor(true) { SlaveId = 9 };
                addressed.Port.PortName = SensorPort;
                addressed.ReadAttr(true);
                Assert.True(addressed.NetworkMode);
                Assert.Equal(9, addressed.SlaveId);

                MspSensor plain = new MspSensor(false);
                plain.Port.PortName = SensorPort;
                // A sensor that sends frames without the slave id gets no answer, which surfaces
                // as noSensorException.
                Assert.Throws<noSensorException>(() => plain.ReadAttr(true));
            }
            finally
            {
                sensor.SetNetworkMode(false, 1);
            }
        }

        [Fact]
        public void AWriteWithoutPasswordGivesTheDevicesErrorCode()
        {
            UnguardedSensor sensor = new UnguardedSensor();
            sensor.Port.PortName = SensorPort;

            // UnguardedSensor writes the EEPROM byte directly, and the device rejects it with
            // error code 3 carried in the exception.
            ObladorProtocolException error = Assert.Throws<ObladorProtocolException>(() => sensor.WriteOutputUnit());
            Assert.Equal(3, error.ErrorCode);
        }

        [Fact]
        public void BadRepliesGiveTheirExceptions()
        {
            using (ScriptedDevice device = new ScriptedDevice())
            {
                MspSensor sensor = new MspSensor(false);
                sensor.Port.PortName = device.PortName;

                // The first request is ReadEeByte(Serial0): 04 00 04; its reply is 04 00 data sum.
                Assert.Throws<noSensorException>(() => sensor.ReadAttr(false));
                // Each queued reply waits for a three-byte request; the test expects this
                // four-byte reply to fail the checksum check.
                device.Answer(3, 0x04, 0x00, 0x12, 0x00);
                Assert.Throws<ObladorProtocolCheckSumException>(() => sensor.ReadAttr(false));
                // A three-byte reply is too short for a byte read and must give the length
                // exception.
                device.Answer(3, 0x04, 0x00, 0x04);
                Assert.Throws<ObladorProtocolWrongLengthException>(() => sensor.ReadAttr(false));
            }
        }

        class UnguardedSensor : MspSensor
        {
            public UnguardedSensor()
                : base(false)
            {
            }

            public void WriteOutputUnit()
            {
                try
                {
                    // The finally block closes the port even when the write throws, so later tests
                    // can open it.
                    port.Open();
                    WriteEeByte(EepromBytes.OutputUnit, (byte)PressureUnit.bar);
                }
                finally
                {
                    port.Close();
                }
            }
        }

        /// <summary>
        /// The far end of a socat pty pair of its own, answering only as a test tells it.
        /// </summary>
        internal class ScriptedDevice : IDisposable
        {
            /// <summary>
            /// A random folder per device keeps the link names of separate devices apart.
            /// </summary>
            readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            readonly Process socat;
            readonly SerialPort device;
            public string PortName { get { return Path.Combine(folder, "port"); } }

            public ScriptedDevice()
            {
                Directory.CreateDirectory(folder);
                string end = Path.Combine(folder, "device");
                // socat joins two raw pseudo-terminals without echo, linking one as PortName for
                // the sensor and one as this end, so bytes pass unchanged in both directions.
                socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", PortName, end)) { UseShellExecute = false });
                // Waits up to 50 × 100 ms, five seconds, for socat to create the link before
                // opening it.
                for (int i = 0; i < 50 && !File.Exists(end); i++)
                {
                    Thread.Sleep(100);
                }
                device = new SerialPort(end) { ReadTimeout = 5000 };
                device.Open();
            }

            /// <summary>
            /// Waits in the background for the next request of the given length, then sends the reply.
            /// </summary>
            public void Answer(int requestLength, params byte[] reply)
            {
                // Bytes from an earlier unanswered request are dropped first, so the count of
                // requestLength starts at the next request.
                device.DiscardInBuffer();
                new Thread(() =>
                {
                    for (int i = 0; i < requestLength; i++)
                    {
                        device.ReadByte();
                    }
                    device.Write(reply, 0, reply.Length);
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                device.Close();
                // Killing socat removes the pseudo-terminals; the folder holding the links is
                // deleted after.
                socat.Kill();
                Directory.Delete(folder, true);
            }
        }
    }
}
