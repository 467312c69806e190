/*
 * Exposes separate upper and lower range bounds for P and T, sharing one unit.
 */
using System;

namespace Oblador
{
    public interface ISensorPT
    {
        Single RangeUpP { get; }
        Single RangeDownP { get; }

        Single RangeUpT { get; }
        Single RangeDownT { get; }

        string Unit { get; }
    }
}
