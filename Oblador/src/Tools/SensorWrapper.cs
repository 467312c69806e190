using System;
using Oblador.Pipe;
using Oblador.Sensor15;

namespace Oblador.Tools
{
    /// <summary>
    /// The ranges and unit of an IMspSensor as DpsViewer shows them: the readings come in the
    /// sensor's OutputUnit, so the pressure range is given in it too. Each value is asked from the
    /// sensor when it is read.
    /// </summary>
    public class SensorWrapper : ISensorPT
    {
        private readonly IMspSensor sensor;

        public SensorWrapper(IMspSensor sensor)
        {
            this.sensor = sensor;
        }

        public Single RangeUpP
        {
            get { return ToOutputUnit(sensor.RangeP.Up); }
        }

        public Single RangeDownP
        {
            get { return ToOutputUnit(sensor.RangeP.Down); }
        }

        public Single RangeUpT
        {
            get { return (Single)sensor.RangeT.Up; }
        }

        public Single RangeDownT
        {
            get { return (Single)sensor.RangeT.Down; }
        }

        public string Unit
        {
            get { return ComboBoxEnum.GetDescription(sensor.OutputUnit); }
        }

        private Single ToOutputUnit(double value)
        {
            return (Single)UnitConverter.Convert(sensor.RangeP.Unit, sensor.OutputUnit, value, sensor.RangeP);
        }
    }
}
