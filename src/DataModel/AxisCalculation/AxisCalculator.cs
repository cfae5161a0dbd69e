using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Valmebex.Graph.DataModel.AxisCalculation
{
    /// <summary>
    /// Lays out the ticks of an axis and turns its values into text. An axis holds one calculator,
    /// which also keeps the axis title and units.
    /// </summary>
    public abstract class AxisCalculator
    {
        #region ===| Instance Data |===

        /// <summary>
        /// The step or unit chosen for the majors is the smallest that gives no more majors than
        /// this.
        /// </summary>
        protected const int MaxMajorSteps = 10;

        private string m_Label = "";
        private string m_UnitLabel = "";
        private string m_UnitAbbreviation = "";

        #endregion

        #region ===| Events |===

        public delegate void AxisNeedsRenderDelegate();

        /// <summary>
        /// Raised when something the axis draws has changed.
        /// </summary>
        public event AxisNeedsRenderDelegate AxisNeedsRender;

        protected void RaiseAxisNeedsRender()
        {
            if (AxisNeedsRender != null)
                AxisNeedsRender();
        }

        #endregion

        #region ===| Instance Properties |===

        public string Label
        {
            get { return m_Label; }
            set
            {
                if (m_Label != value)
                {
                    m_Label = value;
                    RaiseAxisNeedsRender();
                }
            }
        }

        public string UnitLabel
        {
            get { return m_UnitLabel; }
            set
            {
                if (m_UnitLabel != value)
                {
                    m_UnitLabel = value;
                    RaiseAxisNeedsRender();
                }
            }
        }

        public string UnitAbbreviation
        {
            get { return m_UnitAbbreviation; }
            set
            {
                if (m_UnitAbbreviation != value)
                {
                    m_UnitAbbreviation = value;
                    RaiseAxisNeedsRender();
                }
            }
        }

        #endregion

        #region ===| Instance Methods |===

        /// <summary>
        /// Text for the axis to draw, at the options' LabelFontSize.
        /// </summary>
        public FormattedText CreateLabel(string a_Text, AxisDrawOptions a_DrawOptions)
        {
            return new FormattedText(a_Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), a_DrawOptions.LabelFontSize, Brushes.Black);
        }

        /// <summary>
        /// Major ticks across the range, with the options' MinorTickCount minor ticks between
        /// neighbouring majors. AxisPosition is (value - Start) / (End - Start).
        /// </summary>
        public abstract TickList GetTickInfo(Range a_Range, AxisDrawOptions a_DrawOptions);

        /// <summary>
        /// The value as text, to the precision one pixel along the orientation resolves; the
        /// transform gives pixels per unit.
        /// </summary>
        public abstract string TooltipAtPoint(double a_Value, Range a_Range, Transform a_TraceTransform, AxisOrientation a_Orientation);

        /// <summary>
        /// Pixels that one unit along the orientation spans under the trace transform.
        /// </summary>
        protected static double PixelsPerUnit(Transform a_TraceTransform, AxisOrientation a_Orientation)
        {
            Matrix l_Matrix = a_TraceTransform.Value;
            return Math.Abs(a_Orientation == AxisOrientation.X ? l_Matrix.M11 : l_Matrix.M22);
        }

        #endregion
    }
}
