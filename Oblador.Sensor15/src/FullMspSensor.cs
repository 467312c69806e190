/*
 * Adds the sensor's service settings to MspSensor and moves them between EEPROM and these members:
 * ADC gain and mode for pressure and temperature, calibration coefficients, serial number,
 * zero-shift limit and both ranges. It also reads the raw ADC codes from RAM. Every method that
 * talks to the device opens the port, runs its exchanges and closes it in finally. Every EEPROM
 * write is directly preceded by WritePassword, which the device requires. The base(false)
 * constructor starts with direct framing until a read of the State byte sets NetworkMode.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace Oblador.Sensor15
{
    /// <summary>
    /// Стабильный измерительный преобразователь давления с цифровым выходом RS-485 МСП15
    /// </summary>
    public class FullMspSensor : MspSensor
    {
        /// <summary>
        /// Raw ADC codes from RAM floats 0 and 1; only this class's ReadPressure and
        /// ReadTemperature fill them, and they are kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public float PressureAdcCode;

        [XmlIgnore]
        public float TemperatureAdcCode;

        [XmlArray("Coefficients")]
        [XmlArrayItem("C")]
        public float[] Coefficients
        {
            get;
            set;
        }

        [XmlAttribute("PAadcGain")]
        public AdcGain PressureAdcGain;

        [XmlAttribute("TAadcGain")]
        public AdcGain TemperatureAdcGain;     
   
        [XmlAttribute("PAadcMode")]
        public AdcMode PressureAdcMode;   

        [XmlAttribute("TAadcMode")]
        public AdcMode TemperatureAdcMode;

        public void ReadAttr()
        {
            ReadAttr(false);

            try
            {
                Port.Open();

                WritePassword();
                PressureAdcGain = (AdcGain)ReadEeByte(EepromBytes.PressureAdcGain);

                WritePassword();
                PressureAdcMode = (AdcMode)ReadEeByte(EepromBytes.PressureAdcMode);

                WritePassword();
                TemperatureAdcGain = (AdcGain)ReadEeByte(EepromBytes.TemperatureAdcGain);

                WritePassword();
                TemperatureAdcMode = (AdcMode)ReadEeByte(EepromBytes.TemperatureAdcMode);
            }
            finally
            {
                Port.Close();
            }
        }

        public void ReadCoef()
        {
            try
            {
                Port.Open();

                // Of the twelve slots, indices 0-8 map to EEPROM floats 0-8 and indices 9-11 to
                // floats 10-12, so float 9 is not read.
                Coefficients = new float[12];

                for (byte i = 0; i < 12; i++)
                {
                    if (i >= 9)
                    {
                        Coefficients[i] = ReadFloat(Commands.ReadEeFloat, (byte)(i + 1));
                    }
                    else
                    {
                        Coefficients[i] = ReadFloat(Commands.ReadEeFloat, i);
                    }
                }
            }
            finally
            {
                Port.Close();
            }

        }

        public void WriteAttr()
        {
            // The base call writes OutputUnit and State in its own port session before this one.
            // RangeP and RangeT must be set, since their limits are written below.
            base.WriteAttr();

            try
            {
                Port.Open();

                WritePassword();
                WriteEeByte(EepromBytes.PressureAdcGain, (byte)PressureAdcGain);

                WritePassword();
                WriteEeByte(EepromBytes.PressureAdcMode, (byte)PressureAdcMode);

                WritePassword();
                WriteEeByte(EepromBytes.TemperatureAdcGain, (byte)TemperatureAdcGain);

                WritePassword();
                WriteEeByte(EepromBytes.TemperatureAdcMode, (byte)TemperatureAdcMode);

                WritePassword();
                WriteEeByte(EepromBytes.ZeroShiftPercentLimit, ZeroShiftPersLimit); 

                // Serial bytes go out in BitConverter's order, matching how the base ReadAttr
                // rebuilds them with ToUInt32.
                byte[] buff = BitConverter.GetBytes(Serial);
                WritePassword();
                WriteEeByte(EepromBytes.Serial0, buff[0]);
                WritePassword();
                WriteEeByte(EepromBytes.Serial1, buff[1]);
                WritePassword();
                WriteEeByte(EepromBytes.Serial2, buff[2]);
                WritePassword();
                WriteEeByte(EepromBytes.Serial3, buff[3]);

                WritePassword();
                // BCD slots 0 and 1 hold the pressure limits and slots 2 and 3 the temperature
                // limits, the same slots the base ReadAttr reads.
                WriteBcd(0, RangeP.Down);
                WritePassword();
                WriteBcd(1, RangeP.Up);
                WritePassword();
                WriteEeByte(EepromBytes.RangeUnit, (byte)RangeP.Unit);
                
                WritePassword();
                WriteBcd(2, RangeT.Down);
                WritePassword();
                WriteBcd(3, RangeT.Up);

            }
            finally
            {
                Port.Close();
            }
        }

        public void WriteCoef()
        {
            try
            {
                Port.Open();

                // Writes only the first nine coefficients, to EEPROM floats 0-8, so Coefficients
                // must hold at least nine entries.
                for (byte i = 0; i < 9; i++)
                {
                    WritePassword();
                    WriteEeFloat(i, Coefficients[i]);
                }
            }
            finally
            {
                Port.Close();
            }

        }

        /// <summary>
        /// This method hides the base one rather than overriding it. Calls through an MspSensor or
        /// IMspSensor reference, including the background reading loop, reach the base version and
        /// leave the ADC codes untouched. Here the codes are read with the timeout extended by
        /// MeasureTime, then the base call opens a second session for the pressure.
        /// </summary>
        public new float ReadPressure()
        {
            port.ReadTimeout += MeasureTime;
            try
            {
                Port.Open();
                PressureAdcCode = ReadFloat(Commands.ReadRamFloat, 0);
                TemperatureAdcCode = ReadFloat(Commands.ReadRamFloat, 1);
            }
            finally
            {
                port.ReadTimeout -= MeasureTime;
                Port.Close();
            }
            return base.ReadPressure();
        }

        public new float ReadTemperature()
        {
            port.ReadTimeout += MeasureTime;
            try
            {
                Port.Open();
                TemperatureAdcCode = ReadFloat(Commands.ReadRamFloat, 1);
            }
            finally
            {
                port.ReadTimeout -= MeasureTime;
                Port.Close();
            }
            return base.ReadTemperature();
        }

        public FullMspSensor()
            : base(false)
        {

        }
    }
}
