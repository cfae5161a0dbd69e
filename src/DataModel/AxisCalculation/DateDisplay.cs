/*
 * Declares four named choices; Auto, the first, is zero and thus the default.
 */
using System;

namespace Valmebex.Graph.DataModel.AxisCalculation
{
    public enum DateDisplay
    {
        Auto,
        TimeOnly,
        DateOnly,
        Both
    }
}
