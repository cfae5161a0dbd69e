/*
 * Checks that AddBound only widens a range: a value below Start or above End moves that bound, and
 * a value inside leaves both.
 */
using Valmebex.Graph.DataModel.AxisCalculation;
using Xunit;

namespace Valmebex.Graph.Tests
{
    public class RangeTests
    {
        [Fact]
        public void AddBound_WidensToTakeTheValueIn()
        {
            var l_Range = new Range(0, 10);
            l_Range.AddBound(-5);
            l_Range.AddBound(20);
            l_Range.AddBound(3);
            Assert.Equal(-5, l_Range.Start);
            Assert.Equal(20, l_Range.End);
        }
    }
}
