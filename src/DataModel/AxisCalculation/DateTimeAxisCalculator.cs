using System;
using System.Windows.Media;

namespace Valmebex.Graph.DataModel.AxisCalculation
{
    /// <summary>
    /// Dates and times, plotted as days since an origin. Major ticks stand on the boundaries of the
    /// TimeUnit that fits the range: midnights, the first of a month, whole hours and so on.
    /// </summary>
    public class DateTimeAxisCalculator : AxisCalculator
    {
        #region ===| Instance Data |===

        private DateTime m_Origin;
        private DateDisplay m_DateDisplay = DateDisplay.Auto;

        #endregion

        public DateTimeAxisCalculator(DateTime a_Origin)
        {
            m_Origin = a_Origin;
        }

        #region ===| Instance Properties |===

        /// <summary>
        /// Which parts of a date the ticks and tooltips show. Auto shows the date alone for units
        /// of a day or longer, and the time for shorter ones.
        /// </summary>
        public DateDisplay DateDisplay
        {
            get { return m_DateDisplay; }
            set
            {
                m_DateDisplay = value;
                RaiseAxisNeedsRender();
            }
        }

        #endregion

        #region ===| Instance Methods |===

        /// <summary>
        /// Days since the origin: with the origin at midnight, noon of the next day gives 1.5.
        /// </summary>
        public double DateTimeToDouble(DateTime a_Date)
        {
            return (a_Date - m_Origin).TotalDays;
        }

        public override TickList GetTickInfo(Range a_Range, AxisDrawOptions a_DrawOptions)
        {
            var l_Ticks = new TickList();
            double l_Span = a_Range.End - a_Range.Start;
            if (!(l_Span > 0))
                return l_Ticks;

            TimeUnit l_Unit = TimeUnit.Milliseconds;
            while (l_Unit > TimeUnit.Years && l_Span * TimeSpan.TicksPerDay / UnitTicks(l_Unit) > MaxMajorSteps)
                l_Unit--;

            DateTime l_Date = Floor(DoubleToDateTime(a_Range.Start), l_Unit);
            if (DateTimeToDouble(l_Date) < a_Range.Start)
                l_Date = Next(l_Date, l_Unit);

            while (DateTimeToDouble(l_Date) <= a_Range.End)
            {
                double l_Value = DateTimeToDouble(l_Date);
                l_Ticks.MajorTicks.Add(new TickList.Tick((l_Value - a_Range.Start) / l_Span, FormatDate(l_Date, l_Unit, DateDisplay.TimeOnly)));

                DateTime l_NextDate = Next(l_Date, l_Unit);
                double l_NextValue = DateTimeToDouble(l_NextDate);
                if (l_NextValue > a_Range.End)
                    break;
                // Months and years differ in length, so each gap is split by its own length.
                for (int l_Minor = 1; l_Minor <= a_DrawOptions.MinorTickCount; l_Minor++)
                {
                    double l_MinorValue = l_Value + (l_NextValue - l_Value) * l_Minor / (a_DrawOptions.MinorTickCount + 1);
                    l_Ticks.MinorTicks.Add(new TickList.Tick((l_MinorValue - a_Range.Start) / l_Span, DoubleToDateTime(l_MinorValue)));
                }
                l_Date = l_NextDate;
            }

            return l_Ticks;
        }

        /// <summary>
        /// The date under the point, down to the largest unit that one pixel spans; under Auto the
        /// date comes with the time wherever a pixel is shorter than a day.
        /// </summary>
        public override string TooltipAtPoint(double a_Value, Range a_Range, Transform a_TraceTransform, AxisOrientation a_Orientation)
        {
            double l_TicksPerPixel = TimeSpan.TicksPerDay / PixelsPerUnit(a_TraceTransform, a_Orientation);
            TimeUnit l_Unit = TimeUnit.Years;
            while (l_Unit < TimeUnit.Milliseconds && UnitTicks(l_Unit) > l_TicksPerPixel)
                l_Unit++;
            return FormatDate(DoubleToDateTime(a_Value), l_Unit, DateDisplay.Both);
        }

        private DateTime DoubleToDateTime(double a_Value)
        {
            return m_Origin.AddTicks((long)Math.Round(a_Value * TimeSpan.TicksPerDay));
        }

        /// <summary>
        /// Under Auto, units of a day or longer show the date alone, shorter ones a_AutoDisplay.
        /// The time shows seconds or milliseconds only for those units.
        /// </summary>
        private string FormatDate(DateTime a_Date, TimeUnit a_Unit, DateDisplay a_AutoDisplay)
        {
            DateDisplay l_Display = m_DateDisplay;
            if (l_Display == DateDisplay.Auto)
                l_Display = (a_Unit <= TimeUnit.Days) ? DateDisplay.DateOnly : a_AutoDisplay;

            string l_Date = a_Date.ToString("yyyy-MM-dd");
            string l_Time = a_Date.ToString(a_Unit == TimeUnit.Milliseconds ? "HH:mm:ss.fff" : a_Unit == TimeUnit.Seconds ? "HH:mm:ss" : "HH:mm");
            switch (l_Display)
            {
                case DateDisplay.DateOnly:
                    return l_Date;
                case DateDisplay.TimeOnly:
                    return l_Time;
                default:
                    return l_Date + " " + l_Time;
            }
        }

        #endregion

        #region ===| Static Methods |===

        /// <summary>
        /// The unit's length; years and months, whose lengths vary, get their average.
        /// </summary>
        private static long UnitTicks(TimeUnit a_Unit)
        {
            switch (a_Unit)
            {
                case TimeUnit.Years: return TimeSpan.TicksPerDay * 36525 / 100;
                case TimeUnit.Months: return TimeSpan.TicksPerDay * 36525 / 1200;
                case TimeUnit.Weeks: return TimeSpan.TicksPerDay * 7;
                case TimeUnit.Days: return TimeSpan.TicksPerDay;
                case TimeUnit.ThreeHours: return TimeSpan.TicksPerHour * 3;
                case TimeUnit.Hours: return TimeSpan.TicksPerHour;
                case TimeUnit.QuarterHour: return TimeSpan.TicksPerMinute * 15;
                case TimeUnit.Minutes: return TimeSpan.TicksPerMinute;
                case TimeUnit.Seconds: return TimeSpan.TicksPerSecond;
                default: return TimeSpan.TicksPerMillisecond;
            }
        }

        /// <summary>
        /// The last boundary of the unit at or before the date. DateTime counts from Monday 1
        /// January 0001, so whole weeks of ticks end on Mondays.
        /// </summary>
        private static DateTime Floor(DateTime a_Date, TimeUnit a_Unit)
        {
            switch (a_Unit)
            {
                case TimeUnit.Years: return new DateTime(a_Date.Year, 1, 1, 0, 0, 0, a_Date.Kind);
                case TimeUnit.Months: return new DateTime(a_Date.Year, a_Date.Month, 1, 0, 0, 0, a_Date.Kind);
                default: return new DateTime(a_Date.Ticks - a_Date.Ticks % UnitTicks(a_Unit), a_Date.Kind);
            }
        }

        private static DateTime Next(DateTime a_Date, TimeUnit a_Unit)
        {
            switch (a_Unit)
            {
                case TimeUnit.Years: return a_Date.AddYears(1);
                case TimeUnit.Months: return a_Date.AddMonths(1);
                default: return a_Date.AddTicks(UnitTicks(a_Unit));
            }
        }

        #endregion
    }
}
