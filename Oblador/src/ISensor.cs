/*
 * Describes a sensor by its upper and lower range bounds and its unit.
 */
using System;

namespace Oblador
{
    public interface ISensor
    {
        Single RangeUp { get; }
        Single RangeDown { get; }
        string Unit { get; }
    }
}
