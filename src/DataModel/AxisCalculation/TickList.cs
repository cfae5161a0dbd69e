using System.Collections.Generic;

namespace Valmebex.Graph.DataModel.AxisCalculation
{
    /// <summary>
    /// The major and minor ticks an axis calculator lays out over a range.
    /// </summary>
    public class TickList
    {
        /// <summary>
        /// One tick: where it stands along the axis and the value it marks.
        /// </summary>
        public class Tick
        {
            private double m_AxisPosition;
            private object m_Value;

            public Tick(double a_AxisPosition, object a_Value)
            {
                m_AxisPosition = a_AxisPosition;
                m_Value = a_Value;
            }

            /// <summary>
            /// Fraction of the axis length, 0 at the range's Start and 1 at its End.
            /// </summary>
            public double AxisPosition { get { return m_AxisPosition; } }

            /// <summary>
            /// The value marked; the axis prints its ToString().
            /// </summary>
            public object Value { get { return m_Value; } }
        }

        private List<Tick> m_MajorTicks = new List<Tick>();
        private List<Tick> m_MinorTicks = new List<Tick>();

        public List<Tick> MajorTicks { get { return m_MajorTicks; } }
        public List<Tick> MinorTicks { get { return m_MinorTicks; } }
    }
}
