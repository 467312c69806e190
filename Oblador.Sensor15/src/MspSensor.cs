using System;
using System.IO.Ports;
using System.Threading;
using System.Xml.Serialization;

namespace Oblador.Sensor15
{
    /// <summary>
    /// Command codes sent to the device. The values are wire bytes.
    /// </summary>
    public enum Commands
    {
        ReadEeFloat = 0x00,
        WriteEeFloat = 0x01,
        ReadRamFloat = 0x02,
        ReadEeByte = 0x04,
        WriteEeByte = 0x05,
        ReadBcd = 0x08,
        WriteBcd = 0x09,
        WritePassword = 0x0A
    }

    /// <summary>
    /// EEPROM byte addresses on the device. Multi-byte values such as the serial number are split
    /// into separate numbered addresses.
    /// </summary>
    public enum EepromBytes
    {
        Serial0 = 0x00,        
        Serial1 = 0x01,        
        Serial2 = 0x02,        
        Serial3 = 0x03,        
        RangeUnit = 0x04,
        OutputUnit = 0x05,
        Averaging = 0x06,
        PressureAdcGain = 0x07,
        PressureAdcMode = 0x08,
        AdcUpdateRateP = 0x09,
        TemperatureAdcGain = 0x0A,
        TemperatureAdcMode = 0x0B,
        AdcUpdateRateT = 0x0C,
        ZeroShiftPercentLimit = 0x0D,
        ZeroingCount0 = 0x0E,
        ZeroingCount1 = 0x0F,
        Delay0 = 0x10,
        Delay1 = 0x11,
        State = 0x12,
        SlaveId = 0x13,
        CheckRange = 0x14,
        FirmVer0 = 0xF8,
        FirmVer1 = 0xF9,
        FirmVer2 = 0xFA,
        FirmVer3 = 0xFB,
        FirmID0 = 0xFC,
        FirmID1 = 0xFD,
        FirmID2 = 0xFE,
        FirmID3 = 0xFF
    }

    [XmlType(TypeName = "MspRangeCheckType")]
    public enum RangeCheckType : byte
    {
        [System.ComponentModel.Description("отключен")]
        Off = 0x00,
        [System.ComponentModel.Description("включен")]
        On = 0x01
    }

    /// <summary>
    /// Измерительный преобразователь давления МСП15 на линии RS-485.
    /// A request is [slave id, in network mode only] the command (Commands), one address byte (the
    /// EepromBytes value, the float index or the BCD slot), the data it carries and a checksum: the
    /// low byte of the sum of all the bytes before it. The reply repeats the [slave id,] command and
    /// address, then the data read and its own checksum. Data sent / received: WritePassword (address
    /// 0) the 2 password bytes / none; ReadEeByte none / 1 byte; WriteEeByte 1 byte / none;
    /// ReadEeFloat and ReadRamFloat none / 4 bytes; WriteEeFloat 4 / none; ReadBcd none / 4 bytes
    /// (BcdConverter); WriteBcd 4 / none. Floats are 4 bytes, lowest first.
    /// An error reply is [slave id,] the command | 0x80, the error code and the checksum. The device
    /// refuses an EEPROM write that no WritePassword directly preceded. In network mode it answers
    /// only frames that carry its slave id, in the framing of the request, and takes a new State or
    /// SlaveId after its reply. EEPROM byte State: bit 0 temperature mode, bit 1 network mode.
    /// RAM floats: 0 and 1 the ADC codes of P and T, 2 the pressure in RangeP's unit, 3 the
    /// temperature in °C.
    /// </summary>
    public class MspSensor : IMspSensor
    {
        const byte ErrorFlag = 0x80;
        const byte StateModeT = 0x01;
        const byte StateNetworkMode = 0x02;
        const byte RamPressure = 2;
        const byte RamTemperature = 3;
        static readonly byte[] Password = { 0x15, 0x51 };
        static readonly byte[] NoData = new byte[0];

        protected SerialPort port = new SerialPort { ReadTimeout = 500 };
        Thread readingThread;
        volatile bool stopReading;

        public MspSensor(bool networkMode)
        {
            NetworkMode = networkMode;
            MeasureTime = 500;
        }

        public SerialPort Port
        {
            get { return port; }
            set { port = value; }
        }

        public bool ModeT { get; set; }
        public byte SlaveId { get; set; }
        public bool NetworkMode { get; set; }
        public uint Serial { get; set; }
        public PressureRange RangeP { get; set; }
        public TemperatureRange RangeT { get; set; }
        public PressureUnit OutputUnit { get; set; }
        public byte ZeroShiftPersLimit { get; set; }
        public int MeasureTime { get; set; }

        public float ReadedPressure { get; private set; }
        public float ReadedTemperature { get; private set; }
        public event EventHandler PressureReaded;
        public event EventHandler TemperatureReaded;

        public void ReadAttr(bool ReadRangeT)
        {
            try
            {
                port.Open();

                byte[] serial = new byte[4];
                for (int i = 0; i < serial.Length; i++)
                {
                    serial[i] = ReadEeByte(EepromBytes.Serial0 + i);
                }
                Serial = BitConverter.ToUInt32(serial, 0);

                RangeP = new PressureRange(ReadBcd(0), ReadBcd(1), (PressureUnit)ReadEeByte(EepromBytes.RangeUnit));
                OutputUnit = (PressureUnit)ReadEeByte(EepromBytes.OutputUnit);
                ZeroShiftPersLimit = ReadEeByte(EepromBytes.ZeroShiftPercentLimit);

                byte state = ReadEeByte(EepromBytes.State);
                ModeT = (state & StateModeT) != 0;
                NetworkMode = (state & StateNetworkMode) != 0;
                SlaveId = ReadEeByte(EepromBytes.SlaveId);

                if (ReadRangeT)
                {
                    RangeT = new TemperatureRange(ReadBcd(2), ReadBcd(3));
                }
            }
            finally
            {
                port.Close();
            }
        }

        /// <summary>
        /// Writes what a user changes: the output unit and the temperature mode.
        /// </summary>
        public void WriteAttr()
        {
            try
            {
                port.Open();

                WritePassword();
                WriteEeByte(EepromBytes.OutputUnit, (byte)OutputUnit);

                WritePassword();
                WriteEeByte(EepromBytes.State, GetState(ModeT, NetworkMode));
            }
            finally
            {
                port.Close();
            }
        }

        public void SetNetworkMode(bool newNetworkMode, byte slaveId)
        {
            try
            {
                port.Open();

                WritePassword();
                WriteEeByte(EepromBytes.State, GetState(ModeT, newNetworkMode));
                // The device now frames by the new mode, still with the old slave id, until it has
                // answered the write of the new one.
                NetworkMode = newNetworkMode;

                WritePassword();
                WriteEeByte(EepromBytes.SlaveId, slaveId);
                SlaveId = slaveId;
            }
            finally
            {
                port.Close();
            }
        }

        /// <summary>
        /// The pressure in OutputUnit.
        /// </summary>
        public float ReadPressure()
        {
            return (float)UnitConverter.Convert(RangeP.Unit, OutputUnit, ReadMeasurement(RamPressure), RangeP);
        }

        /// <summary>
        /// The temperature in °C.
        /// </summary>
        public float ReadTemperature()
        {
            return ReadMeasurement(RamTemperature);
        }

        /// <summary>
        /// Reads a RAM float, allowing MeasureTime more for the device to measure.
        /// </summary>
        float ReadMeasurement(byte index)
        {
            port.ReadTimeout += MeasureTime;
            try
            {
                port.Open();
                return ReadFloat(Commands.ReadRamFloat, index);
            }
            finally
            {
                port.ReadTimeout -= MeasureTime;
                port.Close();
            }
        }

        public void StartPressureReading()
        {
            stopReading = false;
            readingThread = new Thread(ReadingLoop) { IsBackground = true };
            readingThread.Start();
        }

        /// <summary>
        /// Returns once the background reading has ended.
        /// </summary>
        public void StopPressureReading()
        {
            stopReading = true;
            if (readingThread != null)
            {
                readingThread.Join();
                readingThread = null;
            }
        }

        void ReadingLoop()
        {
            while (!stopReading)
            {
                ReadedPressure = Measure(ReadPressure);
                if (PressureReaded != null)
                    PressureReaded(this, EventArgs.Empty);

                if (ModeT && !stopReading)
                {
                    ReadedTemperature = Measure(ReadTemperature);
                    if (TemperatureReaded != null)
                        TemperatureReaded(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// A failed read gives NaN, after a pause of MeasureTime so that a missing port is not
        /// polled without end.
        /// </summary>
        float Measure(Func<float> read)
        {
            try
            {
                return read();
            }
            catch (Exception)
            {
                Thread.Sleep(MeasureTime);
                return float.NaN;
            }
        }

        static byte GetState(bool modeT, bool networkMode)
        {
            return (byte)((modeT ? StateModeT : 0) | (networkMode ? StateNetworkMode : 0));
        }

        static byte CheckSum(byte[] frame, int length)
        {
            int sum = 0;
            for (int i = 0; i < length; i++)
            {
                sum += frame[i];
            }
            return (byte)sum;
        }

        /// <summary>
        /// Sends one request on the open port and returns the data of its reply.
        /// </summary>
        byte[] Exchange(Commands command, byte address, byte[] data, int replyLength)
        {
            int head = NetworkMode ? 1 : 0;
            byte[] request = new byte[head + 3 + data.Length];
            if (NetworkMode)
            {
                request[0] = SlaveId;
            }
            request[head] = (byte)command;
            request[head + 1] = address;
            data.CopyTo(request, head + 2);
            request[request.Length - 1] = CheckSum(request, request.Length - 1);

            port.DiscardInBuffer();
            port.Write(request, 0, request.Length);

            byte[] reply = new byte[head + 3 + replyLength];
            int count = 0;
            try
            {
                // An error reply is complete after its code and checksum.
                while (count < reply.Length && !(count >= head + 3 && (reply[head] & ErrorFlag) != 0))
                {
                    count += port.Read(reply, count, reply.Length - count);
                }
            }
            catch (TimeoutException)
            {
                if (count == 0)
                {
                    throw new noSensorException();
                }
                throw new ObladorProtocolWrongLengthException();
            }

            if (reply[count - 1] != CheckSum(reply, count - 1))
            {
                throw new ObladorProtocolCheckSumException();
            }
            if ((reply[head] & ErrorFlag) != 0)
            {
                throw new ObladorProtocolException(reply[head + 1]);
            }

            byte[] result = new byte[replyLength];
            Array.Copy(reply, head + 2, result, 0, replyLength);
            return result;
        }

        protected void WritePassword()
        {
            Exchange(Commands.WritePassword, 0, Password, 0);
        }

        protected byte ReadEeByte(EepromBytes address)
        {
            return Exchange(Commands.ReadEeByte, (byte)address, NoData, 1)[0];
        }

        protected void WriteEeByte(EepromBytes address, byte value)
        {
            Exchange(Commands.WriteEeByte, (byte)address, new[] { value }, 0);
        }

        protected float ReadFloat(Commands command, byte index)
        {
            return BitConverter.ToSingle(Exchange(command, index, NoData, 4), 0);
        }

        protected void WriteEeFloat(byte index, float value)
        {
            Exchange(Commands.WriteEeFloat, index, BitConverter.GetBytes(value), 0);
        }

        double ReadBcd(byte slot)
        {
            return BcdConverter.FromBcd(Exchange(Commands.ReadBcd, slot, NoData, 4));
        }

        protected void WriteBcd(byte slot, double value)
        {
            Exchange(Commands.WriteBcd, slot, BcdConverter.ToBcd(value), 0);
        }
    }
}
