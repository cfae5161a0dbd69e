using System;

namespace Valmebex.Graph.DataModel.AxisCalculation
{
    /// <summary>
    /// A span of values along one axis, from Start to End.
    /// </summary>
    public class Range
    {
        #region ===| Instance Data |===

        private double m_Start;
        private double m_End;

        #endregion

        #region ===| Instance Properties |===

        public double Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        public double End
        {
            get { return m_End; }
            set { m_End = value; }
        }

        #endregion

        public Range(double a_Start, double a_End)
        {
            m_Start = a_Start;
            m_End = a_End;
        }

        #region ===| Instance Methods |===

        /// <summary>
        /// Widens the range just enough to take the value in: a value below Start becomes the new
        /// Start, one above End the new End.
        /// </summary>
        public void AddBound(double a_Value)
        {
            if (a_Value < m_Start)
                m_Start = a_Value;
            else if (a_Value > m_End)
                m_End = a_Value;
        }

        public override string ToString()
        {
            return String.Format("{0} to {1}", m_Start, m_End);
        }

        #endregion
    }
}
