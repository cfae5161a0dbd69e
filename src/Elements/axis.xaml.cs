/*
 * Draws one chart axis as a WPF control: the axis line, a title, tick marks with value labels, and
 * a tooltip that shows the value under the mouse. On each render, OnRender asks the AxisCalculator
 * for ticks over the host chart's range for this axis. It then draws the line, the title and the
 * ticks, and sets its own Width (Y axis) or Height (X axis) to fit what it drew. The calculator
 * holds the label texts and signals when a redraw is needed. When the SingleAxisTransform changes,
 * every attached trace rebuilds its geometry, the threshold moves and the axis redraws. The
 * constructor must store the draw options before OrientationChanged runs, because that method
 * reads AxisWidth from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Valmebex.Graph.DataModel;
using Valmebex.Graph.DataModel.AxisCalculation;

namespace Valmebex.Graph.Elements
{
    /// <summary>
    /// Interaction logic for Axis.xaml
    /// </summary>
    public partial class Axis : INotifyPropertyChanged
    {
        /// <summary>
        /// Serves as both the default gap between the title and the tick labels, and the minimum
        /// spacing DrawData keeps between neighbouring value labels.
        /// </summary>
        private const int MinLabelGap = 5;
        /// <summary>
        /// Keeps the value tooltip clear of the mouse pointer, so it never covers the axis under it.
        /// </summary>
        private const int ToolTipOffset = 16;
        private string m_Key = "";
        private int m_SpaceBetweenLabelAndTicks = MinLabelGap;

        /// <summary>
        /// On an X axis this moves the line to the bottom edge and the title to the top. On a Y
        /// axis it moves the line to the left edge and puts value labels to the right of the ticks.
        /// </summary>
        private bool m_IsAltPos;
        private AxisOrientation m_Orientation;
        private Chart m_HostChart;
        private AxisDrawOptions m_DrawOptions;
        private Threshold m_Threshold;
        private double m_Offset;

        /// <summary>
        /// AttachedTraces hands out a copy of this list, while AttachedTracesInternal exposes the
        /// live list so other code in the assembly can add or remove traces.
        /// </summary>
        private List<Trace> m_AttachedTraces = new List<Trace>();

        /// <summary>
        /// The constructor subscribes to this default calculator's AxisNeedsRender. The
        /// AxisCalculator setter moves that subscription when the calculator is replaced.
        /// </summary>
        private AxisCalculator m_AxisCalculator = new NumericAxisCalculator();
        private double m_ScaleFactor = 1.0d;
        /// <summary>
        /// The constructor subscribes to TransformChanged on this instance, which drives
        /// UpdateScaleAndOffset.
        /// </summary>
        private SingleAxisTransform m_Transform = new SingleAxisTransform();
        /// <summary>
        /// Relative placement makes the HorizontalOffset and VerticalOffset set in UpdateToolTip
        /// count from the axis' top-left corner once PlacementTarget is set on mouse enter.
        /// </summary>
        private ToolTip m_ToolTip = new ToolTip { Placement = PlacementMode.Relative };

        public SingleAxisTransform Transform
        {
            get
            {
                return m_Transform;
            }
            private set
            {
                m_Transform = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Transform"));
            }
        }

        public Chart HostChart { get { return m_HostChart; } }
        internal Threshold Threshold { get { return m_Threshold; } }

        public AxisCalculator AxisCalculator
        {
            get
            {   
                return m_AxisCalculator;
            }
            set
            {
                // Unhooks the old calculator so it can no longer invalidate this axis. A null
                // value passes this step but throws at the subscription on the next line, after
                // m_AxisCalculator has already been set to null.
                if (m_AxisCalculator != null) 
                    m_AxisCalculator.AxisNeedsRender -= AxisCalculator_AxisNeedsRender;
                m_AxisCalculator = value;
                value.AxisNeedsRender += AxisCalculator_AxisNeedsRender;
                InvalidateVisual();
            }
        }

        public bool IsAltPosition
        {
            get
            {
                return m_IsAltPos;
            }
            set
            {
                // PropertyChanged is raised only on a real change, so setting the same value twice
                // notifies once.
                if (m_IsAltPos != value)
                {
                    m_IsAltPos = value;
                    if (this.PropertyChanged != null)
                        this.PropertyChanged(this, new PropertyChangedEventArgs("IsAltPosition"));
                }
            }
        }

        public Trace[] AttachedTraces { get { return m_AttachedTraces.ToArray(); } }
        internal List<Trace> AttachedTracesInternal {  get { return m_AttachedTraces; } }

        public string Key { get { return m_Key; } }
        /// <summary>
        /// Label, UnitLabel and UnitAbbreviation live on the calculator, not on the axis. Assigning
        /// a new AxisCalculator therefore shows that calculator's texts.
        /// </summary>
        public string Label
        {
            get { return AxisCalculator.Label; }
            set { AxisCalculator.Label = value; InvalidateVisual(); }
        }
        public string UnitLabel
        {
            get { return AxisCalculator.UnitLabel; }
            set { AxisCalculator.UnitLabel = value; InvalidateVisual(); }
        }
        public string UnitAbbreviation
        {
            get { return AxisCalculator.UnitAbbreviation; }
            set { AxisCalculator.UnitAbbreviation = value; InvalidateVisual(); }
        }
        public AxisOrientation Orientation { get { return m_Orientation; } }

        /// <summary>
        /// Gives the host chart's current span in this axis' direction with Start &lt;= End, even
        /// when the chart's Left exceeds Right or Top exceeds Bottom. For example, Top 10 and
        /// Bottom -5 give Range(-5, 10). It uses the chart's parameterless GetCurrentRange, whereas
        /// ticks come from GetCurrentRange(this).
        /// </summary>
        public Range Range
        {
            get
            {
                var l_ChartRange = m_HostChart.GetCurrentRange();

                return (m_Orientation == AxisOrientation.X)
                                        ? new Range(Math.Min(l_ChartRange.Left, l_ChartRange.Right), Math.Max(l_ChartRange.Left, l_ChartRange.Right))
                                        : new Range(Math.Min(l_ChartRange.Top, l_ChartRange.Bottom), Math.Max(l_ChartRange.Top, l_ChartRange.Bottom));
            }
        }
        public bool IsYAxis { get { return m_Orientation == AxisOrientation.Y; } }
        /// <summary>
        /// OnRender adds this value to the axis thickness, so changing it changes the axis size on
        /// the next render.
        /// </summary>
        public int SpaceBetweenLabelAndTicks
        {
            get
            {
                return m_SpaceBetweenLabelAndTicks;
            }
            set
            {
                m_SpaceBetweenLabelAndTicks = value;
                InvalidateVisual();
            }
        }        

        internal Axis(string a_Key, AxisOrientation a_Orientation, AxisDrawOptions a_DrawOptions, Chart a_HostChart)
        {
            InitializeComponent();

            Transform.TransformChanged += Transform_TransformChanged;
            AxisCalculator.AxisNeedsRender += AxisCalculator_AxisNeedsRender;
            // Aliased edges keep the 1-pixel axis line and ticks sharp instead of anti-aliased
            // across two pixels.
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);

            m_HostChart = a_HostChart;
            m_Key = a_Key;

            m_DrawOptions = a_DrawOptions;
            this.ClipToBounds = true;
            // The threshold starts at value 0 with direction Unused. UpdateScaleAndOffset
            // repositions it on each transform change.
            m_Threshold = new Threshold(0, ThresholdDirection.Unused, this);
            // With clipping off, text that runs past the control's bounds, such as a wide rotated
            // title, is still drawn.
            this.ClipToBounds = false;
            this.SnapsToDevicePixels = true;

            // Must come after m_DrawOptions is assigned, since the fixed thickness comes from
            // AxisWidth.
            OrientationChanged(a_Orientation);
        }

        public override string ToString()
        {
            // Gives "Key", "Key - Label" or "Key - Label(UnitLabel)". For example, key Y1, label
            // Voltage and unit Volts give "Y1 - Voltage(Volts)". A null UnitLabel is not equal to
            // "" and takes the last branch.
            if (AxisCalculator.UnitLabel == "")
                if (AxisCalculator.Label == "")
                    return string.Format("{0}", m_Key);
                else
                    return string.Format("{0} - {1}", m_Key, AxisCalculator.Label);
            else
                return string.Format("{0} - {1}({2})", m_Key, AxisCalculator.Label, AxisCalculator.UnitLabel);
        }

        /// <summary>
        /// The axis thickness is the larger of the major and minor label extents, plus the title
        /// height and SpaceBetweenLabelAndTicks. For example, labels needing 30, a title 14 high
        /// and a spacing of 5 give 49. Setting Width or Height triggers a new layout and render,
        /// and the comparison with the actual size ends that cycle once the axis has the computed
        /// size.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            var l_LinePen = new Pen(Brushes.Black, 1.0d);
            var l_TickList = CalculateTicks();

            DrawAxisLine(drawingContext, l_LinePen);

            var l_LabelWidth = DrawAxisLabel(drawingContext);

            //draw the values
            var l_NewSize = DrawData(drawingContext, l_LinePen, l_TickList.MajorTicks, true, m_DrawOptions.MajorTickLength);

            // DrawData is called with a_DrawValues false here, so it returns 0 and minor ticks
            // never widen the axis.
            if (m_DrawOptions.ShowMinorTicks)
                l_NewSize = Math.Max(l_NewSize, DrawData(drawingContext, l_LinePen, l_TickList.MinorTicks, false, m_DrawOptions.MinorTickLength));

            l_NewSize = l_NewSize + l_LabelWidth + m_SpaceBetweenLabelAndTicks;

            if (IsYAxis)
            {
                if (l_NewSize != this.ActualWidth)
                {
                    Width = l_NewSize;
                }
            }
            else
            {
                if (l_NewSize != this.ActualHeight)
                    Height = l_NewSize;
            }
        }

        /// <summary>
        /// Animates over one second. SnapshotAndReplace replaces any width animation already
        /// running, starting from its current value.
        /// </summary>
        private void AnimateWidth(double a_NewWidth)
        {
            var l_Animation = new DoubleAnimation(a_NewWidth, new Duration(new TimeSpan(0, 0, 1)));
            l_Animation.Completed += WidthAnimation_Completed;
            BeginAnimation(Axis.WidthProperty, l_Animation, HandoffBehavior.SnapshotAndReplace);
        }

        /// <summary>
        /// Width is read while the animation still holds it, because removing the animation makes
        /// the property fall back to its base value. Writing that value back as a local value keeps
        /// the animated size.
        /// </summary>
        void WidthAnimation_Completed(object sender, EventArgs e) //fix the issue where width wont change even if its animation value has changed
        {
            var l_Value = this.Width;
            BeginAnimation(Axis.WidthProperty, null);
            Width = l_Value;
        }

        private void AnimateHeight(double a_NewHeight)
        {
            var l_Animation = new DoubleAnimation(a_NewHeight, new Duration(new TimeSpan(0, 0, 1)));
            l_Animation.Completed += HeightAnimation_Completed;
            BeginAnimation(Axis.HeightProperty, l_Animation, HandoffBehavior.SnapshotAndReplace);
        }

        void HeightAnimation_Completed(object sender, EventArgs e) //fix the issue where height wont change even if its animation value has changed
        {
            var l_Value = this.Height;
            BeginAnimation(Axis.HeightProperty, null);
            Height = l_Value;
        }

        /// <summary>
        /// Guidelines at the control's edges snap the 1-pixel line onto device pixels. The set is
        /// popped at the end so it does not affect the title and ticks drawn afterwards.
        /// </summary>
        private void DrawAxisLine(DrawingContext drawingContext, Pen linePen)
        {
            var l_GS = new GuidelineSet();
            l_GS.GuidelinesX.Add(0);
            l_GS.GuidelinesX.Add(this.ActualWidth);
            l_GS.GuidelinesY.Add(0);
            l_GS.GuidelinesY.Add(this.ActualHeight);

            drawingContext.PushGuidelineSet(l_GS);

            switch (m_Orientation)
            {
                case AxisOrientation.X:
                    // The line sits on the edge next to the plot. For X that is the top edge
                    // normally and the bottom edge in the alternate position.
                    if (m_IsAltPos)
                    drawingContext.DrawLine(linePen, new Point(0, this.ActualHeight), new Point(this.ActualWidth, this.ActualHeight));
                else
                    drawingContext.DrawLine(linePen, new Point(0, 0), new Point(this.ActualWidth, 0d));
                    break;
                case AxisOrientation.Y:
                    // For Y the line is on the right edge normally and the left edge in the
                    // alternate position.
                    if (m_IsAltPos)
                    drawingContext.DrawLine(linePen, new Point(0, 0), new Point(0, this.ActualHeight));
                else
                    drawingContext.DrawLine(linePen, new Point(ActualWidth, 0), new Point(ActualWidth, ActualHeight));
                    break;
            }

            drawingContext.Pop(); //guidlineset
        }

        private double DrawAxisLabel(DrawingContext drawingContext)
        {
            var l_DisplayLabel = AxisCalculator.Label;
            // Appends the abbreviation in parentheses only when it is neither empty nor null. For
            // example, Voltage with V becomes "Voltage (V)".
            if (AxisCalculator.UnitAbbreviation != "" && AxisCalculator.UnitAbbreviation != null)
                l_DisplayLabel = l_DisplayLabel + " (" + AxisCalculator.UnitAbbreviation + ")";

            double l_LabelSize = 0.0d;
            var l_LabelFormatted = AxisCalculator.CreateLabel(l_DisplayLabel, m_DrawOptions);

            var l_DrawLocation = new Point();
            if (IsYAxis)
            {
                // Limits the title to half the axis length so a long title wraps rather than
                // running past the ends.
                l_LabelFormatted.MaxTextWidth = ActualHeight / 2;
                // The text is rotated 90 degrees around its draw point, so it extends toward
                // smaller X. Placing the point at 2 + height keeps the title between X 2 and X 2 +
                // height. In the alternate position it ends at the right edge instead.
                if (m_IsAltPos)
                    l_DrawLocation.X = ActualWidth;
                else
                    l_DrawLocation.X = 2 + l_LabelFormatted.Height;
                l_DrawLocation.Y = ActualHeight / 2;
                l_DrawLocation.Y -= l_LabelFormatted.GetActualStringWidth() / 2 + l_LabelFormatted.OverhangLeading; //Without guidelines, text wobbles in x. Add guidelines before doing y.
                // Returns the text height, which after rotation is the thickness the title takes
                // across the axis.
                l_LabelSize = l_LabelFormatted.Height;
                drawingContext.PushTransform(new RotateTransform(90.0d, l_DrawLocation.X, l_DrawLocation.Y));
                drawingContext.DrawText(l_LabelFormatted, l_DrawLocation);
                drawingContext.Pop(); //rotation
            }
            else
            {
                l_LabelFormatted.MaxTextWidth = ActualWidth / 2;
                l_DrawLocation.X = ActualWidth / 2;
                l_DrawLocation.X -= l_LabelFormatted.GetActualStringWidth() / 2 + l_LabelFormatted.OverhangLeading;
                if (m_IsAltPos)
                    l_DrawLocation.Y = 2.0d;
                else
                    l_DrawLocation.Y = ActualHeight - l_LabelFormatted.Height;
                l_LabelSize = l_LabelFormatted.Height;
                drawingContext.DrawText(l_LabelFormatted, l_DrawLocation);
            }

            return l_LabelSize;
        }

        /// <summary>
        /// Draws ticks whose AxisPosition lies in 0..1 and, when asked, their value labels. It
        /// returns the largest label extent plus tick length, which OnRender uses as the label part
        /// of the axis thickness. A label is skipped when it would crowd the last label drawn.
        /// </summary>
        private double DrawData(DrawingContext drawingContext, Pen linePen, List<TickList.Tick> a_Ticks, bool a_DrawValues, double a_TickLength)
        {
            double l_MaxLabelSize = 0;
            double l_NearestSpot = 0;
            // Zero means no label has been drawn yet, so the first in-range label is always drawn.
            double l_NextFreeSpot = 0.0d; //used to determine if there is enough space to draw another label on this row/column

            // Flips Y around mid-height so AxisPosition 0 lands at the bottom and values grow
            // upward.
            if (this.IsYAxis)
                drawingContext.PushTransform(new ScaleTransform(1, -1, 0, this.ActualHeight / 2));

            foreach (var l_Tick in a_Ticks)
            {
                if (l_Tick.AxisPosition <= 1.0d && l_Tick.AxisPosition >= 0.0d)
                {
                    var l_LabelAnchor = DrawTick(l_Tick, drawingContext, linePen, a_TickLength);

                    if (a_DrawValues)
                    {
                        var l_LabelFormatted = m_AxisCalculator.CreateLabel(l_Tick.Value.ToString(), m_DrawOptions);
                        Point l_DrawLocation = new Point();

                        switch (Orientation)
                        {
                            case AxisOrientation.X:
                                l_LabelFormatted.TextAlignment = TextAlignment.Center;
                                l_DrawLocation = new Point(l_LabelAnchor.X, l_LabelAnchor.Y);

                                // Centred X labels reach left of the anchor. Comparing the anchor
                                // minus a full label width with the end of the previous label
                                // gives a margin. For example, a label drawn at X 10 with width 20
                                // sets the next free spot to 35. A label at 40 gives 20 and is
                                // skipped, while one at 60 gives 40 and is drawn.
                                l_NearestSpot = l_LabelAnchor.X - l_LabelFormatted.Width;
                                if (l_NearestSpot > l_NextFreeSpot || l_NextFreeSpot == 0.0d)
                                {
                                    l_NextFreeSpot = l_LabelAnchor.X + MinLabelGap + l_LabelFormatted.Width;
                                    drawingContext.DrawText(l_LabelFormatted, l_DrawLocation);

                                    l_MaxLabelSize = Math.Max(l_LabelFormatted.Height + a_TickLength, l_MaxLabelSize);
                                }
                                break;
                            case AxisOrientation.Y:
                                l_LabelFormatted.TextAlignment = TextAlignment.Right;
                                l_NearestSpot = l_LabelAnchor.Y - l_LabelFormatted.Height / 2;
                                if (l_NearestSpot > l_NextFreeSpot || l_NextFreeSpot == 0.0d)
                                {
                                    l_DrawLocation = new Point(l_LabelAnchor.X, l_LabelAnchor.Y);
                                    l_DrawLocation.Y -= l_LabelFormatted.Height / 2;
                                    l_LabelFormatted.MaxTextWidth = this.ActualWidth;
                                    if (IsAltPosition)
                                    {
                                        l_LabelFormatted.TextAlignment = TextAlignment.Left;
                                        l_DrawLocation.X += 2;
                                    }
                                    else
                                        l_DrawLocation.X -= 2 + l_LabelFormatted.Width;

                                    // Mirrors the text back around its own anchor row, so the
                                    // outer Y flip does not draw it upside down.
                                    drawingContext.PushTransform(new ScaleTransform(1, -1, 0, l_LabelAnchor.Y));
                                    drawingContext.DrawText(l_LabelFormatted, l_DrawLocation);
                                    drawingContext.Pop();

                                    // MinWidth is the narrowest the text can wrap to. The 2 pixels
                                    // match the gap between tick tip and label.
                                    l_MaxLabelSize = Math.Max(l_LabelFormatted.MinWidth + a_TickLength + 2, l_MaxLabelSize);
                                    // In the flipped coordinates Y grows upward, so the next label
                                    // must start above this label's top plus the gap.
                                    l_NextFreeSpot = l_LabelAnchor.Y + MinLabelGap + l_LabelFormatted.Height / 2;
                                }
                                break;
                        }
                    }
                }
            }

            if (this.IsYAxis)
                drawingContext.Pop();

            return l_MaxLabelSize;
        }

        /// <summary>
        /// Returns the tick's tip, which DrawData uses as the label anchor. X ticks run from the
        /// top edge down to a_Length. Y ticks run inward from the right edge, or from the left edge
        /// in the alternate position. A position outside 0..1 draws a zero-length line at the
        /// origin and returns the origin.
        /// </summary>
        private Point DrawTick(TickList.Tick a_TickToDraw, DrawingContext drawingContext, Pen a_Pen, double a_Length)
        {
            Point l_Start = new Point();
            Point l_End = new Point();

            if (a_TickToDraw.AxisPosition <= 1.0d && a_TickToDraw.AxisPosition >= 0.0d)
            {
                switch (m_Orientation)
                {
                    case AxisOrientation.X:
                        l_Start.X = a_TickToDraw.AxisPosition * ActualWidth;
                        l_End.X = l_Start.X;
                        l_End.Y = a_Length;
                        break;

                    case AxisOrientation.Y:
                        if (m_IsAltPos)
                        {
                            l_Start.Y = a_TickToDraw.AxisPosition * ActualHeight;
                            l_End.X = a_Length;
                            l_End.Y = l_Start.Y;
                        }
                        else
                        {
                            l_Start.Y = a_TickToDraw.AxisPosition * ActualHeight;
                            l_Start.X = this.ActualWidth;
                            l_End.X = this.ActualWidth - a_Length;
                            l_End.Y = l_Start.Y;
                        }
                        break;
                }
            }

            drawingContext.DrawLine(a_Pen, l_Start, l_End);

            return l_End;
        }

        public void Redraw()
        {
            InvalidateVisual();
        }

        /// <summary>
        /// The returned TickList carries MajorTicks and MinorTicks. Their AxisPosition fractions
        /// are scaled to the control's size by DrawTick.
        /// </summary>
        public TickList CalculateTicks()
        {
            return m_AxisCalculator.GetTickInfo(GetCurrentRange(), m_DrawOptions);
        }

        public string LabelAtPoint(double a_Value)
        {
            // Undoes the axis transform first, so the calculator formats the value in the trace's
            // own scale.
            return AxisCalculator.TooltipAtPoint(ApplyInverseScaleAndOffset(a_Value), Range, m_HostChart.TraceTransform, m_Orientation);
        }

        public double ApplyScaleAndOffset(double a_Value)
        {
            return Transform.Transform(a_Value);
        }

        public double ApplyInverseScaleAndOffset(double a_Value)
        {
            return Transform.InverseTransform(a_Value);
        }

        public Range GetCurrentRange()
        {
            return m_HostChart.GetCurrentRange(this);
        }

        /// <summary>
        /// Runs on every transform change. Traces rebuild geometry from the new scale before the
        /// threshold moves and the axis redraws.
        /// </summary>
        private void UpdateScaleAndOffset()
        {
            foreach (var l_Trace in m_AttachedTraces)
                l_Trace.BuildGeometry();

            if (m_Threshold != null)
                m_Threshold.UpdatePosition();

            InvalidateVisual();
        }

        #region Events

        private void AxisCalculator_AxisNeedsRender()
        {
            InvalidateVisual();
        }

        private void OrientationChanged(AxisOrientation a_Orientation)
        {
            m_Orientation = a_Orientation;

            // Fixes the thickness across the axis to AxisWidth and makes it the minimum. OnRender
            // can later enlarge it, but the minimum stays. The length along the axis is left to
            // layout.
            switch (m_Orientation)
            {
                case AxisOrientation.X:
                    Height = m_DrawOptions.AxisWidth;
                    MinHeight = m_DrawOptions.AxisWidth;
                    break;
                case AxisOrientation.Y:

                    Width = m_DrawOptions.AxisWidth;
                    MinWidth = m_DrawOptions.AxisWidth;
                    break;
                default:
                    break;
            }
        }

        private void Transform_TransformChanged(object sender, EventArgs e)
        {
            UpdateScaleAndOffset();
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Event is generated when one or more of the public properties has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region User control Events

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // The content is computed before opening, so the first frame already shows the value
            // under the pointer.
            m_ToolTip.PlacementTarget = this;
            UpdateToolTip(e.GetPosition(this));
            m_ToolTip.IsOpen = true;
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            m_ToolTip.IsOpen = false;
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            UpdateToolTip(e.GetPosition(this));
        }

        /// <summary>
        /// Shows the value under the mouse, taken along the axis from its Range; on a Y axis values
        /// grow upward, so the fraction is counted from the bottom.
        /// </summary>
        private void UpdateToolTip(Point a_Position)
        {
            Range l_Range = Range;
            // For example, on an X axis 200 wide with the pointer at X 50 and range 0..100, the
            // fraction is 0.25 and the value is 25. On a Y axis 100 high with the pointer at Y 20,
            // the fraction is 0.8.
            double l_Fraction = (m_Orientation == AxisOrientation.X) ? a_Position.X / ActualWidth : 1 - a_Position.Y / ActualHeight;
            m_ToolTip.Content = LabelAtPoint(l_Range.Start + l_Fraction * (l_Range.End - l_Range.Start));
            // Both offsets follow the pointer by ToolTipOffset, so the tooltip trails below and to
            // the right of it.
            m_ToolTip.HorizontalOffset = a_Position.X + ToolTipOffset;
            m_ToolTip.VerticalOffset = a_Position.Y + ToolTipOffset;
        }

        #endregion
    }

}
