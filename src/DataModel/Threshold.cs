using System.Linq;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Controls;
using Valmebex.Graph.Elements;

namespace Valmebex.Graph.DataModel
{
    /// <summary>
    /// A Threshold is a line marking a specific position on an axis scale.
    /// Can be displayed as a gradient to highlight values above or below
    /// that value on the axis scale.
    /// </summary>
    /// 
    internal class Threshold
    {
        /// <summary>
        /// Measured from the threshold line toward the side given by Direction.
        /// </summary>
        private double m_GradientWidth = 20;
        /// <summary>
        /// Transparent by default, so nothing shows until a color is set.
        /// </summary>
        private System.Windows.Media.Color m_Color = Colors.Transparent;
        private Axis m_ParentAxis;
        private Path m_Geometry = new Path();
        private double m_Value;
        private ThresholdDirection m_Direction;
        private bool m_HighlightPoints = true;

        /// <summary>
        /// Gets/sets the width in device-independent pixels of the
        /// gradient area, if any, representing the values surrounding
        /// the threshold in a specific direction. Units are device independant pixels.
        /// </summary>
        public double GradientWidth
        {
            get
            {
                return m_GradientWidth;
            }
            set
            {
                m_GradientWidth = value;
                BuildGeometry();
            }
        }

        /// <summary>
        /// Gets/sets the width in device-independent pixels of the
        /// solid line drawn to represent the threshold.
        /// </summary>
        public double LineThickness
        {
            get
            {
                return m_Geometry.StrokeThickness;
            }
            set
            {
                m_Geometry.StrokeThickness = value;
            }
        }

        /// <summary>
        /// Gets/sets the color used to draw the threshold.
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get { return m_Color; }
            set
            {
                m_Color = value;
                BuildGeometry();
            }
        }

        /// <summary>
        /// Gets the path drawn to represent the threshold.
        /// </summary>
        public Path Geometry
        {
            get { return m_Geometry; }
        }

        /// <summary>
        /// Gets/sets the position of the Threshold on an axis in axis coordinates
        /// </summary>
        public double Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
                BuildGeometry();
            }
        }

        /// <summary>
        /// Gets/sets whether the Chart should look at any traces
        /// bound to this Threshold and highlight them in the area that
        /// falls above/below the threshold
        /// </summary>
        public bool HighlightPoints
        {
            get
            {
                return m_HighlightPoints;
            }
            // Stores the new value before refreshing the trace adorners, so the refresh sees it.
            // Needs a parent axis with a host chart.
            set
            {
                m_HighlightPoints = value;
                // force a refresh to make trace points do their thing
                m_ParentAxis.HostChart.UpdateTraceAdorners();
            }
        }

        /// <summary>
        /// Gets/sets the direction from the threshold gradient should be drawn
        /// </summary>
        public ThresholdDirection Direction
        {
            get
            {
                return m_Direction;
            }
            set
            {
                m_Direction = value;
                BuildGeometry();
            }
        }

        public Threshold(double a_Value, ThresholdDirection a_Direction, Axis a_ParentAxis)
        {
            m_Value = a_Value;
            m_Direction = a_Direction;
            m_ParentAxis = a_ParentAxis;
            // Hidden until Show is called, even after the geometry is built.
            m_Geometry.Visibility = System.Windows.Visibility.Hidden;
            // Reads the host chart's trace canvas size, so the axis and chart must already exist
            // when this runs.
            BuildGeometry();
        }

        /// <summary>
        /// Builds the threshold geometry
        /// </summary>
        public void BuildGeometry()
        {
            StreamGeometry geo = new StreamGeometry();
            StreamGeometryContext ctx = geo.Open();

            // With Unused, the drawn geometry is cleared so nothing shows.
            if (m_Direction != ThresholdDirection.Unused)
            {
                if (m_ParentAxis.Orientation == AxisOrientation.X)
                {
                    if (m_Direction == ThresholdDirection.Positive)
                    {
                        // The figure is built at the origin, and UpdatePosition then places it
                        // with Canvas.Left or Canvas.Top. Only the first segment is stroked, so
                        // the shaded band has no outline.
                        ctx.BeginFigure(new Point(0, 0), true, true);

                        // Straight line
                        ctx.LineTo(new Point(0, m_ParentAxis.HostChart.eleTraceCanvas.ActualHeight), true, true);

                        // draw the gradient area
                        ctx.LineTo(new Point(m_GradientWidth, m_ParentAxis.HostChart.eleTraceCanvas.ActualHeight), false, true);
                        ctx.LineTo(new Point(m_GradientWidth, 0), false, true);
                        ctx.LineTo(new Point(0, 0), false, true);
                    }
                    else
                    {
                        // Same as the positive case but mirrored. For example, a width of 20 fills
                        // x from -20 to 0, to the left of the line.
                        ctx.BeginFigure(new Point(0, 0), true, true);

                        // Straight line
                        ctx.LineTo(new Point(0, m_ParentAxis.HostChart.eleTraceCanvas.ActualHeight), true, true);

                        // draw the gradient area
                        ctx.LineTo(new Point(-m_GradientWidth, m_ParentAxis.HostChart.eleTraceCanvas.ActualHeight), false, true);
                        ctx.LineTo(new Point(-m_GradientWidth, 0), false, true);
                        ctx.LineTo(new Point(0, 0), false, true);
                    }
                }
                else
                {
                    if (m_Direction == ThresholdDirection.Negative)
                    {
                        // On a Y axis, a negative band lies at y 0 to GradientWidth in canvas
                        // units, which is below the line in screen space, where values are lower.
                        ctx.BeginFigure(new Point(0, 0), true, true);
                        ctx.LineTo(new Point(m_ParentAxis.HostChart.eleTraceCanvas.ActualWidth, 0), true, true);

                        // draw the gradient area
                        ctx.LineTo(new Point(m_ParentAxis.HostChart.eleTraceCanvas.ActualWidth, m_GradientWidth), false, true);
                        ctx.LineTo(new Point(0, m_GradientWidth), false, true);
                        ctx.LineTo(new Point(0, 0), false, true);
                    }
                    else
                    {
                        ctx.BeginFigure(new Point(0, 0), true, true);
                        ctx.LineTo(new Point(m_ParentAxis.HostChart.eleTraceCanvas.ActualWidth, 0), true, true);

                        // draw the gradient area
                        ctx.LineTo(new Point(m_ParentAxis.HostChart.eleTraceCanvas.ActualWidth, -m_GradientWidth), false, true);
                        ctx.LineTo(new Point(0, -m_GradientWidth), false, true);
                        ctx.LineTo(new Point(0, 0), false, true);
                    }

                }


                ctx.Close();
                m_Geometry.Data = geo;

                // Neutral draws only the line. Positive and Negative also get a gradient fill.
                if (Direction != ThresholdDirection.Neutral)
                {
                    m_Geometry.Fill = GetThresholdGradient(this);
                }
                else
                {
                    m_Geometry.Fill = null;
                }

                m_Geometry.Stroke = new SolidColorBrush(m_Color);
                // Placed at the same z-order as the traces.
                m_Geometry.SetValue(Canvas.ZIndexProperty, Chart.ZINDEX_TRACE);
                UpdatePosition();
            }
            else
            {
                m_Geometry.Data = null;
            }
        }

        #region Private Methods

        /// <summary>
        /// Takes the canvas size at call time, so this must run again when the chart resizes or its
        /// range changes.
        /// </summary>
        public void UpdatePosition()
        {
            double canvasOffset = 0;
            double appliedValue = m_ParentAxis.ApplyScaleAndOffset(m_Value);

            if (m_ParentAxis.Orientation == AxisOrientation.X)
            {
                canvasOffset = m_ParentAxis.HostChart.ChartToClientSpace(new Point(appliedValue, 0)).X;
                Geometry.SetValue(Canvas.LeftProperty, canvasOffset);
                Geometry.Height = m_ParentAxis.HostChart.eleTraceCanvas.ActualHeight;
            }
            else
            {
                canvasOffset = m_ParentAxis.HostChart.ChartToClientSpace(new Point(0, appliedValue)).Y;
                Geometry.SetValue(Canvas.TopProperty, canvasOffset);
                Geometry.Width = m_ParentAxis.HostChart.eleTraceCanvas.ActualWidth;
            }
        }

        public void Hide()
        {
            Geometry.Visibility = System.Windows.Visibility.Hidden;
        }

        public void Show()
        {
            Geometry.Visibility = System.Windows.Visibility.Visible;
        }

        private LinearGradientBrush GetThresholdGradient(Threshold threshold)
        {
            LinearGradientBrush gb = new LinearGradientBrush();
            // The color fades from transparent at the far edge to solid at the line, then the
            // whole band is drawn at 20% opacity.
            gb.GradientStops.Add(new GradientStop(Colors.Transparent, 0));
            gb.GradientStops.Add(new GradientStop(threshold.Color, 1));
            gb.Opacity = 0.2;

            if (m_ParentAxis.Orientation == AxisOrientation.X)
            {
                if (threshold.Direction == ThresholdDirection.Negative)
                {
                    gb.StartPoint = new Point(0, 0.5);
                    gb.EndPoint = new Point(1, 0.5);
                }
                else
                {
                    gb.StartPoint = new Point(1, 1);
                    gb.EndPoint = new Point(0, 1);
                }
            }
            else
            {
                if (threshold.Direction == ThresholdDirection.Positive)
                {
                    gb.StartPoint = new Point(0.5, 0);
                    gb.EndPoint = new Point(0.5, 1);
                }
                else
                {
                    gb.StartPoint = new Point(0.5, 1);
                    gb.EndPoint = new Point(0.5, 0);
                }
            }
            return gb;
        }

        /// <summary>
        /// Compares against Value in raw axis units, not scaled ones, so the point must be in the
        /// same units. Both ends are inclusive, and Neutral or Unused never match.
        /// </summary>
        internal bool IsPointOver(Point currentPoint)
        {
            double relevantAxisPos = 0;
            if (m_ParentAxis.Orientation == AxisOrientation.X)
                relevantAxisPos = currentPoint.X;
            else
                relevantAxisPos = currentPoint.Y;

            switch (m_Direction)
            {
                case ThresholdDirection.Positive:
                    return relevantAxisPos >= Value;
                case ThresholdDirection.Negative:
                    return relevantAxisPos <= Value;
                default:
                    return false;
            }
        }

        #endregion
    }
}
