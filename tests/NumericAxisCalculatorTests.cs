/*
 * Tests for the numeric axis calculator: majors at a step of 1, 2 or 5 times a power of ten,
 * positions as fractions of the range, minors splitting each gap evenly, and no ticks for a range
 * of zero width. All tests go through the Ticks helper with a fresh calculator.
 */
using System.Linq;
using Valmebex.Graph.DataModel;
using Valmebex.Graph.DataModel.AxisCalculation;
using Xunit;

namespace Valmebex.Graph.Tests
{
    public class NumericAxisCalculatorTests
    {
        private static TickList Ticks(double a_Start, double a_End, int a_MinorTickCount = 3)
        {
            return new NumericAxisCalculator().GetTickInfo(new Range(a_Start, a_End), new AxisDrawOptions { MinorTickCount = a_MinorTickCount });
        }

        [Fact]
        public void MajorsStandAtEachStepWithMinorsBetween()
        {
            TickList l_Ticks = Ticks(0, 100);

            // 0 to 100 gives a step of 10 and eleven majors including both ends.
            Assert.Equal(Enumerable.Range(0, 11).Select(i => i * 10.0), l_Ticks.MajorTicks.Select(t => (double)t.Value));
            Assert.Equal(Enumerable.Range(0, 11).Select(i => i / 10.0), l_Ticks.MajorTicks.Select(t => t.AxisPosition));
            // Three minors in each of the ten gaps, the first a quarter of the way to 10.
            Assert.Equal(30, l_Ticks.MinorTicks.Count);
            // With three minors, the first stands at 2.5, which is 0.025 of the range.
            Assert.Equal(0.025, l_Ticks.MinorTicks[0].AxisPosition, 12);
            Assert.Equal(0.975, l_Ticks.MinorTicks[29].AxisPosition, 12);
        }

        [Theory]
        [InlineData(0, 100, 10)]
        [InlineData(0, 15, 2)]
        [InlineData(0, 3, 0.5)]
        [InlineData(0, 0.9, 0.1)]
        public void StepIsOneTwoOrFiveTimesAPowerOfTen(double a_Start, double a_End, double a_Step)
        {
            TickList l_Ticks = Ticks(a_Start, a_End);

            // For example, 0 to 15 with step 2 gives 0 to 14, eight majors.
            Assert.InRange(l_Ticks.MajorTicks.Count, 5, 11);
            // The step is compared to twelve decimal places, so floating-point error in the tick
            // values does not fail the test.
            Assert.Equal(a_Step, (double)l_Ticks.MajorTicks[1].Value - (double)l_Ticks.MajorTicks[0].Value, 12);
        }

        [Fact]
        public void MajorsInsideAnOffsetRangePrintRounded()
        {
            TickList l_Ticks = Ticks(0.05, 0.95);

            // Majors start at the first multiple of 0.1 inside the range, and each value prints
            // without floating-point residue.
            Assert.Equal(new[] { "0.1", "0.2", "0.3", "0.4", "0.5", "0.6", "0.7", "0.8", "0.9" },
                l_Ticks.MajorTicks.Select(t => ((double)t.Value).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // 0.1 lies 0.05 into a range 0.9 wide.
            Assert.Equal(0.05 / 0.9, l_Ticks.MajorTicks[0].AxisPosition, 12);
        }

        [Fact]
        public void EmptyRangeHasNoTicks()
        {
            // Start equals end, so the range has zero width.
            TickList l_Ticks = Ticks(5, 5);

            Assert.Empty(l_Ticks.MajorTicks);
            Assert.Empty(l_Ticks.MinorTicks);
        }
    }
}
