using System.IO.Ports;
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
}
