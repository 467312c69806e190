/*
 * Builds the sensor instance that the presenter uses for readings.
 */
using Oblador.Sensor15;
namespace Oblador.Pipe.DataVisualizer
{
  class Factory
  {
    public IMspSensor CreateSensor()
    {
      return new MspSensor(false);
    }
  }
}
