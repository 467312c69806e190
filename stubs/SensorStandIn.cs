// Stand-in for the МСП15 sensor, a device that is not rebuilt here: it serves the protocol that
// MspSensor.cs describes on a serial port (one end of a socat pty pair), holding EEPROM bytes,
// EEPROM floats and BCD slots, checking the password and, in network mode, the slave id, and
// answering RAM reads after a short measuring time with a pressure that moves within its range.
// Built with Oblador.Sensor15/src for the protocol's enums and BcdConverter.
// Usage: mono SensorStandIn.exe PORT
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using Oblador.Sensor15;

static class SensorStandIn
{
    const int MeasuringTime = 100;
    const byte WrongCommand = 1, WrongAddress = 2, NoPassword = 3, WrongCheckSum = 4;
    static readonly byte[] Password = { 0x15, 0x51 };
    static readonly byte[] ee = new byte[256];
    static readonly float[] eeFloats = new float[16];
    static readonly byte[][] bcd = { BcdConverter.ToBcd(0), BcdConverter.ToBcd(250), BcdConverter.ToBcd(-40), BcdConverter.ToBcd(85) };
    static readonly DateTime start = DateTime.Now;
    static SerialPort port;
    static bool unlocked;

    static void Main(string[] args)
    {
        BitConverter.GetBytes(150001u).CopyTo(ee, (int)EepromBytes.Serial0);
        ee[(int)EepromBytes.RangeUnit] = (byte)PressureUnit.kPa;
        ee[(int)EepromBytes.OutputUnit] = (byte)PressureUnit.kPa;
        ee[(int)EepromBytes.ZeroShiftPercentLimit] = 5;
        ee[(int)EepromBytes.State] = 0x01;
        ee[(int)EepromBytes.SlaveId] = 1;

        // A frame whose bytes stop coming for this long is dropped.
        port = new SerialPort(args[0]) { ReadTimeout = 100 };
        port.Open();
        while (true)
        {
            try
            {
                Serve();
            }
            catch (TimeoutException)
            {
            }
        }
    }

    static void Serve()
    {
        List<byte> frame = new List<byte>();
        bool network = (ee[(int)EepromBytes.State] & 0x02) != 0;
        if (network)
            frame.Add((byte)port.ReadByte());
        Commands command = (Commands)port.ReadByte();
        byte address = (byte)port.ReadByte();
        frame.Add((byte)command);
        frame.Add(address);
        int length = command == Commands.WriteEeByte ? 1
            : command == Commands.WritePassword ? 2
            : command == Commands.WriteEeFloat || command == Commands.WriteBcd ? 4 : 0;
        for (int i = 0; i < length; i++)
            frame.Add((byte)port.ReadByte());
        byte sum = (byte)port.ReadByte();
        if (network && frame[0] != ee[(int)EepromBytes.SlaveId])
            return;

        List<byte> reply = new List<byte>(frame.GetRange(0, frame.Count - length));
        byte[] data = frame.GetRange(frame.Count - length, length).ToArray();
        byte error = sum != CheckSum(frame) ? WrongCheckSum : Execute(command, address, data, reply);
        if (error != 0)
        {
            reply = frame.GetRange(0, network ? 1 : 0);
            reply.Add((byte)((byte)command | 0x80));
            reply.Add(error);
        }
        reply.Add(CheckSum(reply));
        port.Write(reply.ToArray(), 0, reply.Count);
    }

    /// <summary>
    /// Carries out a request, adding the data read to the reply; gives the error code, or 0.
    /// </summary>
    static byte Execute(Commands command, byte address, byte[] data, List<byte> reply)
    {
        bool password = unlocked;
        unlocked = false;
        switch (command)
        {
            case Commands.WritePassword:
                unlocked = data[0] == Password[0] && data[1] == Password[1];
                return unlocked ? (byte)0 : NoPassword;
            case Commands.ReadEeByte:
                reply.Add(ee[address]);
                return 0;
            case Commands.ReadEeFloat:
                if (address >= eeFloats.Length)
                    return WrongAddress;
                reply.AddRange(BitConverter.GetBytes(eeFloats[address]));
                return 0;
            case Commands.ReadBcd:
                if (address >= bcd.Length)
                    return WrongAddress;
                reply.AddRange(bcd[address]);
                return 0;
            case Commands.ReadRamFloat:
                if (address > 3)
                    return WrongAddress;
                Thread.Sleep(MeasuringTime);
                reply.AddRange(BitConverter.GetBytes(Measure()[address]));
                return 0;
        }
        if (command != Commands.WriteEeByte && command != Commands.WriteEeFloat && command != Commands.WriteBcd)
            return WrongCommand;
        if (!password)
            return NoPassword;
        if (command == Commands.WriteEeByte)
            ee[address] = data[0];
        else if (command == Commands.WriteEeFloat && address < eeFloats.Length)
            eeFloats[address] = BitConverter.ToSingle(data, 0);
        else if (command == Commands.WriteBcd && address < bcd.Length)
            bcd[address] = data;
        else
            return WrongAddress;
        return 0;
    }

    /// <summary>
    /// The RAM floats: the ADC codes of P and T, the pressure in the range's unit, the temperature.
    /// </summary>
    static float[] Measure()
    {
        double seconds = (DateTime.Now - start).TotalSeconds;
        double down = BcdConverter.FromBcd(bcd[0]);
        double share = 0.5 + 0.4 * Math.Sin(seconds / 30);
        double temperature = 20 + 2 * Math.Sin(seconds / 20);
        return new[] { (float)(share * 0xFFFFFF), (float)(temperature * 1000), (float)(down + (BcdConverter.FromBcd(bcd[1]) - down) * share), (float)temperature };
    }

    static byte CheckSum(List<byte> bytes)
    {
        int sum = 0;
        foreach (byte b in bytes)
            sum += b;
        return (byte)sum;
    }
}
