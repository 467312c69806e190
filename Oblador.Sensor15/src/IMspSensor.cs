using System;

namespace Oblador.Sensor15
{
    /// <summary>
    /// Common surface for the sensor. Port is opened and closed inside each operation, as in
    /// FullMspSensor.
    /// </summary>
    public interface IMspSensor
    {
        /// <summary>
        /// True - Датчик в температурном режиме
        /// </summary>
        bool ModeT { get; set; }

        /// <summary>
        /// ID slave датчика
        /// </summary>
        byte SlaveId { get; set; }

        /// <summary>
        /// Включён ли сетевой режим
        /// </summary>
        bool NetworkMode { get; set; }

        /// <summary>
        /// Установка/сброс сетевого режима
        /// </summary>
        /// <param name="newNetworkMode">True - сетевой режим вкл.</param>
        /// <param name="slaveId">ID slave датчика</param>
        void SetNetworkMode(bool newNetworkMode, byte slaveId);

        /// <summary>
        /// Серийный номер датчика
        /// </summary>
        uint Serial { get; set; }


        /// <summary>
        /// Passing true also reads the temperature range.
        /// </summary>
        void ReadAttr(bool ReadRangeT);

        float ReadPressure();
        float ReadTemperature();
        System.IO.Ports.SerialPort Port
        {
            get;
            set;
        }

        /// <summary>
        /// Диапазон измерения давления
        /// </summary>
        PressureRange RangeP { get; set; }

        /// <summary>
        /// Диапазон измерения температуры
        /// </summary>
        TemperatureRange RangeT { get; set; }

        PressureUnit OutputUnit { get; set; }

        void WriteAttr();

        /// <summary>
        /// Raised by background reading. The latest values are exposed through ReadedPressure and
        /// ReadedTemperature.
        /// </summary>
        event EventHandler PressureReaded;
        event EventHandler TemperatureReaded;

        float ReadedPressure { get; }
        float ReadedTemperature { get; }

        void StopPressureReading();

        void StartPressureReading();

        /// <summary>
        /// Added to the port ReadTimeout while a measurement is being read.
        /// </summary>
        int MeasureTime { get; set; }
    }

}
