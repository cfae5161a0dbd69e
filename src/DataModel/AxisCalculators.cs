using System;
using Valmebex.Graph.DataModel.AxisCalculation;

namespace Valmebex.Graph.DataModel
{
    /// <summary>
    /// Makes the calculators an axis can take besides its numeric default.
    /// </summary>
    public static class AxisCalculators
    {
        /// <summary>
        /// A calculator for dates, plotted as days since a_Origin.
        /// </summary>
        public static AxisCalculator GetDateTimeCalculator(DateTime a_Origin)
        {
            return new DateTimeAxisCalculator(a_Origin);
        }
    }
}
