/*
 * Carries a rectangle of graph bounds to event handlers and gives it out as separate X and Y
 * ranges.
 */
using System.Windows;
using Valmebex.Graph.DataModel.AxisCalculation;

namespace Valmebex.Graph.DataModel.EventArgs
{
    public class RangeChangedEventArgs
    {
        private Rect m_RangeWindow = new Rect();

        public RangeChangedEventArgs(Rect a_CurrentGraphRange)
        {
            m_RangeWindow = a_CurrentGraphRange;
        }

        public AxisCalculation.Range X
        {
            get
            {
                return new Range(m_RangeWindow.Left, m_RangeWindow.Right);
            }
        }
        public AxisCalculation.Range Y
        {
            get
            {
                // Y runs from Bottom to Top, so the larger Y comes first, unlike X, which runs
                // from Left to the larger Right.
                return new Range(m_RangeWindow.Bottom, m_RangeWindow.Top);
            }
        }
    }
}
