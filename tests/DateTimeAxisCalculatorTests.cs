/*
 * Tests for the date-time axis calculator, which turns dates into day counts from an origin and
 * picks tick steps and labels from the span of a range. Each test builds a range in day units
 * through the shared Ticks helper, asks for tick info and checks the major labels, axis positions
 * and minor ticks. The spans run from half a day through a week and a month to several months. One
 * test checks that setting the date display raises a render event and changes the next labels.
 */
using System;
using System.Linq;
using Valmebex.Graph.DataModel;
using Valmebex.Graph.DataModel.AxisCalculation;
using Xunit;
using Range = Valmebex.Graph.DataModel.AxisCalculation.Range;

namespace Valmebex.Graph.Tests
{
    public class DateTimeAxisCalculatorTests
    {
        /// <summary>
        /// The origin is a Sunday, so the Mondays in the month test fall on the 2nd, 9th, 16th,
        /// 23rd and 30th.
        /// </summary>
        private static readonly DateTime Origin = new DateTime(2026, 3, 1);

        private static TickList Ticks(DateTimeAxisCalculator a_Calculator, DateTime a_Start, DateTime a_End, int a_MinorTickCount = 3)
        {
            // Both ends go through DateTimeToDouble, so the range is in days since the
            // calculator's origin.
            var l_Range = new Range(a_Calculator.DateTimeToDouble(a_Start), a_Calculator.DateTimeToDouble(a_End));
            return a_Calculator.GetTickInfo(l_Range, new AxisDrawOptions { MinorTickCount = a_MinorTickCount });
        }

        [Fact]
        public void DateTimeToDoubleCountsDaysSinceTheOrigin()
        {
            // The factory's result is cast so that DateTimeToDouble can be called on it.
            var l_Calculator = (DateTimeAxisCalculator)AxisCalculators.GetDateTimeCalculator(Origin);

            // Noon on 2 March is a day and a half past the origin, and a date before the origin
            // counts negative.
            Assert.Equal(1.5, l_Calculator.DateTimeToDouble(new DateTime(2026, 3, 2, 12, 0, 0)));
            Assert.Equal(-1, l_Calculator.DateTimeToDouble(new DateTime(2026, 2, 28)));
        }

        [Fact]
        public void AWeekHasATickEachMidnightShowingTheDate()
        {
            TickList l_Ticks = Ticks(new DateTimeAxisCalculator(Origin), Origin, Origin.AddDays(7));

            // Both ends fall on midnight, so seven days give eight majors, 1 to 8 March, labelled
            // as dates.
            Assert.Equal(Enumerable.Range(1, 8).Select(d => new DateTime(2026, 3, d).ToString("yyyy-MM-dd")), l_Ticks.MajorTicks.Select(t => t.Value));
            // Positions are fractions of the range, so day d sits at d / 7.
            Assert.Equal(Enumerable.Range(0, 8).Select(d => d / 7.0), l_Ticks.MajorTicks.Select(t => t.AxisPosition));
            // Three minors in each of the seven gaps between majors.
            Assert.Equal(21, l_Ticks.MinorTicks.Count);
        }

        [Fact]
        public void HalfADayHasATickEveryThreeHoursShowingTheTime()
        {
            DateTime l_Start = Origin.AddHours(1.5);
            TickList l_Ticks = Ticks(new DateTimeAxisCalculator(Origin), l_Start, l_Start.AddHours(12));

            // The range runs from 01:30 to 13:30, so the three-hour majors are 03:00 to 12:00,
            // labelled as times.
            Assert.Equal(new[] { 3, 6, 9, 12 }.Select(h => Origin.AddHours(h).ToString("HH:mm")), l_Ticks.MajorTicks.Select(t => t.Value));
            // The first major is 1.5 hours into a 12-hour range, an eighth of the axis.
            Assert.Equal(1.5 / 12, l_Ticks.MajorTicks[0].AxisPosition, 12);
        }

        [Fact]
        public void AMonthHasATickEachMonday()
        {
            TickList l_Ticks = Ticks(new DateTimeAxisCalculator(Origin), Origin, Origin.AddDays(30));

            Assert.Equal(new[] { 2, 9, 16, 23, 30 }.Select(d => new DateTime(2026, 3, d).ToString("yyyy-MM-dd")), l_Ticks.MajorTicks.Select(t => t.Value));
        }

        [Fact]
        public void MonthsTickOnTheFirstWithMinorsSplittingEachMonth()
        {
            // With one minor per gap, each minor marks the middle of a month.
            TickList l_Ticks = Ticks(new DateTimeAxisCalculator(Origin), new DateTime(2026, 1, 15), new DateTime(2026, 6, 15), 1);

            // From 15 January to 15 June, majors fall on the first of February through June.
            Assert.Equal(Enumerable.Range(2, 5).Select(m => new DateTime(2026, m, 1).ToString("yyyy-MM-dd")), l_Ticks.MajorTicks.Select(t => t.Value));
            // February has 28 days and March 31, so the halves fall on different days.
            Assert.Equal(new DateTime(2026, 2, 15), l_Ticks.MinorTicks[0].Value);
            // March's midpoint is 15.5 days after 1 March, which is noon on the 16th.
            Assert.Equal(new DateTime(2026, 3, 16, 12, 0, 0), l_Ticks.MinorTicks[1].Value);
        }

        [Fact]
        public void SettingDateDisplayRendersTicksAnew()
        {
            var l_Calculator = new DateTimeAxisCalculator(Origin);
            int l_Renders = 0;
            l_Calculator.AxisNeedsRender += () => l_Renders++;

            // A single set raises AxisNeedsRender once.
            l_Calculator.DateDisplay = DateDisplay.Both;

            Assert.Equal(1, l_Renders);
            TickList l_Ticks = Ticks(l_Calculator, Origin, Origin.AddDays(7));
            // With Both, each label is the date and the time joined by a space.
            Assert.Equal(Origin.ToString("yyyy-MM-dd") + " " + Origin.ToString("HH:mm"), l_Ticks.MajorTicks[0].Value);
        }
    }
}
