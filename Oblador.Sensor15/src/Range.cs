/*
 * Value types shared by the sensor classes. The enums' numeric values are the codes that MspSensor
 * and FullMspSensor cast to and from EEPROM bytes. The pressure and temperature ranges serialize
 * to XML as attributes. UnitConverter moves a pressure between units through pascals and resolves
 * percent through a PressureRange's limits. Description attributes carry the display text that
 * PressureRange.ToString reads by reflection.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Reflection;
namespace Oblador.Sensor15
{
    [XmlType(TypeName = "MspPressureUnit")]
    public enum PressureUnit : byte
    {
        [Description("Па")]
        Pa = 0,
        [Description("kПа")]
        kPa = 1,
        [Description("MПа")]
        MPa = 2,
        [Description("bar")]
        bar = 3,
        [Description("psi")]
        psi = 4,
        [Description("кгс/см2")]
        kgf_cm2 = 5,
        [Description("мм.рт.ст")]
        mmHg = 6,
        [Description("%")]
        percent = 7
    }


    [XmlType(TypeName = "MspAdcGain")]
    public enum AdcGain
    {
        /// <summary>
        /// Each code n stands for gain x2^n; for example 0x03 is x8.
        /// </summary>
        x1 = 0x00, x2 = 0x01, x4 = 0x02, x8 = 0x03, x16 = 0x04, x32 = 0x05, x64 = 0x06, x128 = 0x07
    }

    [XmlType(TypeName = "MspAdcMode")]
    public enum AdcMode
    {
        [Description("Униполяный")]
        Unipolar = 0x01,
        [Description("Биполярный")]
        Bipolar = 0x00
    }

    [XmlType(TypeName = "MspAdcUpdateRate")]
    public enum AdcUpdateRate : byte
    {
        [Description("без фильтра")]
        t4ms = 0x00,
        [Description("50 Гц")]
        t120ms_80dB = 0x01,
        [Description("60 Гц")]
        t120ms_65dB = 0x02
    }

    [XmlType(TypeName = "MspRangeT")]
    public class TemperatureRange : IEquatable<TemperatureRange>
    {
        [XmlAttribute("Up")]
        public double Up
        {
            get;
            set;
        }

        [XmlAttribute("Down")]
        public double Down
        {
            get;
            set;
        }

        /// <summary>
        /// Derived from the limits and therefore excluded from XML; it is negative if Down exceeds
        /// Up.
        /// </summary>
        [XmlIgnore]
        public double Span
        {
            get
            {
                return Up - Down;
            }
        }

        #region IEquatable<Range> Members

        public bool Equals(TemperatureRange other)
        {
            if(this.Up != other.Up) return false;
            if(this.Down != other.Down) return false;
            return true;
        }

        #endregion

        public TemperatureRange(double down, double up)
        {
            Up = up;
            Down = down;
        }
        
        public TemperatureRange()
        {

        }

        private static string GetDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }

        public override string ToString()
        {
            return String.Format("{0:F2} - {1:F2} °C", Down, Up);
        }
    }    

    /// <summary>
    /// Диапазон измерения    
    /// </summary>
    [XmlType(TypeName = "MspRangeP")]
    public class PressureRange : IEquatable<PressureRange>
    {
        [XmlAttribute("Up")]
        public double Up
        {
            get;
            set;
        }

        [XmlAttribute("Down")]
        public double Down
        {
            get;
            set;
        }

        [XmlIgnore]
        public double Span
        {
            get
            {
                return Up - Down;
            }
        }

        [XmlAttribute("Unit")]
        public PressureUnit Unit
        {
            get;
            set;
        }

        #region IEquatable<Range> Members

        /// <summary>
        /// Two ranges are equal only when both limits match exactly as doubles and the units are
        /// the same.
        /// </summary>
        public bool Equals(PressureRange other)
        {
            if (this.Up != other.Up) return false;
            if (this.Down != other.Down) return false;
            if (this.Unit != other.Unit) return false;
            return true;
        }

        #endregion

        public PressureRange(double down, double up, PressureUnit unit)
        {
            Up = up;
            Down = down;
            Unit = unit;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild a range from XML.
        /// </summary>
        public PressureRange()
        {

        }

        /// <summary>
        /// The value must be a named member of its enum, because its field is looked up by name; a
        /// member without a Description attribute returns its own name.
        /// </summary>
        private static string GetDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }

        public override string ToString()
        {
            // Shows both limits with two decimals in the current culture, followed by the unit's
            // description.
            return String.Format("{0:F2} - {1:F2} {2}", Down, Up, GetDescription(Unit));
        }   
   
    }

    /// <summary>
    /// Преобразователь единиц измерения
    /// </summary>
    public static class UnitConverter
    {
        /// <summary>
        /// Коэфициенты перевода единиц измерения
        /// Pa, kPa, MPa, bar, psi, kgf_cm2, mmHg, percent
        /// </summary>
        static double[] k = new double[] { 1, 0.001, 0.000001, 0.00001, 0.0001450377, 0.00001019716, 0.00750064, double.NaN };

        /// <summary>
        ///  Конвертирует единицы измерения
        /// </summary>
        /// <param name="from">Исходная единица</param>
        /// <param name="to">Конечная единица</param>
        /// <param name="value">Исходная величина</param>
        /// <param name="range">Диапазон (для конвертации исходных или конечных величин в/из проценты)</param>
        /// <returns></returns>
        public static double Convert(PressureUnit from, PressureUnit to, double value, PressureRange range)
        {
            // Percent input first becomes an absolute value in the range's unit. For a 0-250 kPa
            // range, 40 % gives 0 + 250 × 40 / 100 = 100 kPa, which the recursive call then
            // converts.
            if (from == PressureUnit.percent)
            {
                from = range.Unit;
                value = range.Down + range.Span * value / 100.0;
                return Convert(range.Unit, to, value, range);
            }
            // Percent output converts to the range's unit first, then measures from Down over
            // Span: 100 kPa in 0-250 kPa gives 40 %. A zero Span gives an infinite or NaN result.
            if (to == PressureUnit.percent)
            {
                value = Convert(from, range.Unit, value, range);
                return (value - range.Down) / range.Span * 100.0;
            }
            // Table k holds how many of each unit make one pascal, so dividing by k[from] yields
            // pascals and multiplying by k[to] gives the target unit. For example, 1 bar is 1 /
            // 0.00001 = 100000 Pa, and times 0.001 that is 100 kPa.
            return (value / k[(int)from]) * k[(int)to];
        }


    }
}
