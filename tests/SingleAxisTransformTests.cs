/*
 * Checks that Transform multiplies by Scale and then adds Offset, 10 × 2 + 5 = 25, and that
 * InverseTransform maps 25 back.
 */
using Valmebex.Graph.DataModel;
using Xunit;

namespace Valmebex.Graph.Tests
{
    public class SingleAxisTransformTests
    {
        [Fact]
        public void Transform_ScalesThenOffsets_AndInverseTransformUndoesIt()
        {
            var l_Transform = new SingleAxisTransform { Scale = 2, Offset = 5 };
            Assert.Equal(25, l_Transform.Transform(10));
            Assert.Equal(10, l_Transform.InverseTransform(25));
        }
    }
}
