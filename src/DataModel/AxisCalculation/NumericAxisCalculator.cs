using System;
using System.Windows.Media;

namespace Valmebex.Graph.DataModel.AxisCalculation
{
    /// <summary>
    /// Plain numbers: major ticks at steps of 1, 2 or 5 times a power of ten.
    /// </summary>
    public class NumericAxisCalculator : AxisCalculator
    {
        /// <summary>
        /// Majors at every multiple of the step inside the range, about five to ten of them. Values
        /// are rounded to the step's decimals so they print cleanly: a step of 0.1 gives 0.3, not
        /// 0.30000000000000004.
        /// </summary>
        public override TickList GetTickInfo(Range a_Range, AxisDrawOptions a_DrawOptions)
        {
            var l_Ticks = new TickList();
            double l_Span = a_Range.End - a_Range.Start;
            // An empty or inverted range has no round step to fit.
            if (!(l_Span > 0))
                return l_Ticks;

            double l_Step = GetStep(l_Span);
            int l_Decimals = Math.Max(0, Math.Min(15, -(int)Math.Floor(Math.Log10(l_Step))));
            double l_First = Math.Ceiling(a_Range.Start / l_Step);
            double l_Last = Math.Floor(a_Range.End / l_Step);

            for (double l_Index = l_First; l_Index <= l_Last; l_Index++)
            {
                double l_Value = Math.Round(l_Index * l_Step, l_Decimals);
                l_Ticks.MajorTicks.Add(new TickList.Tick((l_Value - a_Range.Start) / l_Span, l_Value));

                if (l_Index == l_Last)
                    break;
                for (int l_Minor = 1; l_Minor <= a_DrawOptions.MinorTickCount; l_Minor++)
                {
                    double l_MinorValue = l_Value + l_Step * l_Minor / (a_DrawOptions.MinorTickCount + 1);
                    l_Ticks.MinorTicks.Add(new TickList.Tick((l_MinorValue - a_Range.Start) / l_Span, l_MinorValue));
                }
            }

            return l_Ticks;
        }

        /// <summary>
        /// The value rounded to the decimals one pixel resolves: at 100 pixels per unit, 2.34567
        /// gives "2.35".
        /// </summary>
        public override string TooltipAtPoint(double a_Value, Range a_Range, Transform a_TraceTransform, AxisOrientation a_Orientation)
        {
            double l_Decimals = Math.Ceiling(Math.Log10(PixelsPerUnit(a_TraceTransform, a_Orientation)));
            int l_Digits = (int)Math.Max(0, Math.Min(15, l_Decimals));
            return a_Value.ToString("F" + l_Digits);
        }

        /// <summary>
        /// The smallest of 1, 2, 5 and 10 times a power of ten that splits the span into at most
        /// MaxMajorSteps steps: a span of 100 gives 10, a span of 7 gives 1.
        /// </summary>
        private static double GetStep(double a_Span)
        {
            double l_Rough = a_Span / MaxMajorSteps;
            double l_Magnitude = Math.Pow(10, Math.Floor(Math.Log10(l_Rough)));
            foreach (double l_Multiple in new[] { 1d, 2d, 5d })
            {
                if (l_Multiple * l_Magnitude >= l_Rough)
                    return l_Multiple * l_Magnitude;
            }
            return 10 * l_Magnitude;
        }
    }
}
