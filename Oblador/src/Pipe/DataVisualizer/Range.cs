using ZedGraph;

namespace Oblador.Pipe.DataVisualizer
{
    /// <summary>
    /// Span of values on a chart axis.
    /// </summary>
    public struct Range
    {
        public double Min;
        public double Max;

        public double Delta
        {
            get { return Max - Min; }
        }

        /// <summary>
        /// Puts Min and Max on the given axis scale.
        /// </summary>
        public void Set(Scale scale)
        {
            scale.Min = Min;
            scale.Max = Max;
        }
    }
}
