using ZedGraph;

namespace Oblador.Pipe.DataVisualizer
{
    public static class Tools
    {
        /// <summary>
        /// The lowest and highest Y of the points whose X lies between min and max. NaN readings
        /// (failed reads) are skipped; with no point left both are 0.
        /// </summary>
        public static Range GetRange(IPointList points, double max, double min)
        {
            Range range = new Range();
            bool found = false;
            for (int i = 0; i < points.Count; i++)
            {
                PointPair point = points[i];
                if (point.X < min || point.X > max || double.IsNaN(point.Y))
                {
                    continue;
                }
                if (!found || point.Y < range.Min)
                {
                    range.Min = point.Y;
                }
                if (!found || point.Y > range.Max)
                {
                    range.Max = point.Y;
                }
                found = true;
            }
            return range;
        }
    }
}
