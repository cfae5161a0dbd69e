using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Valmebex.Graph.DataModel;
using Valmebex.Graph.DataModel.AxisCalculation;
using Valmebex.Graph.DataModel.EventArgs;

namespace Valmebex.Graph.Elements
{
    /// <summary>
    /// Graphs traces against their axes. The chart keeps one view, a Rect in chart space, where
    /// each point stands after its axes' transforms; TraceTransform maps that space onto the trace
    /// canvas.
    /// </summary>
    public partial class Chart : UserControl
    {
        #region Constants

        /// <summary>
        /// Traces and thresholds stand at this z-order; highlight marks and labels above it.
        /// </summary>
        public const int ZINDEX_TRACE = 10;
        private const int ZINDEX_HIGHLIGHT = ZINDEX_TRACE + 1;
        private const int ZINDEX_LABEL = ZINDEX_TRACE + 2;
        private const double HighlightSize = 6;
        private const double NavigateFraction = 0.1;

        /// <summary>
        /// As long as ChartLabel's storyboards take.
        /// </summary>
        private static readonly Duration ViewAnimationDuration = new Duration(TimeSpan.FromSeconds(0.3));

        /// <summary>
        /// The view. An animated move runs on this property, so everything that reads the view
        /// follows the animation.
        /// </summary>
        private static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(Rect), typeof(Chart),
            new PropertyMetadata(new Rect(0, 0, 100, 100), View_Changed));

        #endregion

        #region Variables

        private List<Trace> m_Traces = new List<Trace>();
        private ReadOnlyCollection<Trace> m_ReadOnlyTraces;
        private List<Axis> m_Axes = new List<Axis>();
        private List<UIElement> m_HighlightMarks = new List<UIElement>();
        private Stack<Rect> m_ZoomHistory = new Stack<Rect>();
        private MatrixTransform m_TraceTransform = new MatrixTransform();

        #endregion

        #region Construction

        public Chart()
        {
            InitializeComponent();
            m_ReadOnlyTraces = m_Traces.AsReadOnly();

            // Trace raises this static event with no null check, so a chart must be listening
            // before any trace computes its bounds.
            Trace.BoundsChangedStatic += Trace_BoundsChangedStatic;
            AddHandler(ChartLabel.LabelChangedEvent, new RoutedEventHandler(ChartLabel_LabelChanged));

            BindNavigation(ChartCommands.NavigateLeft, Key.Left, -NavigateFraction, 0);
            BindNavigation(ChartCommands.NavigateRight, Key.Right, NavigateFraction, 0);
            BindNavigation(ChartCommands.NavigateUp, Key.Up, 0, NavigateFraction);
            BindNavigation(ChartCommands.NavigateDown, Key.Down, 0, -NavigateFraction);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The graphed traces, live and read-only.
        /// </summary>
        public ReadOnlyCollection<Trace> Traces
        {
            get { return m_ReadOnlyTraces; }
        }

        /// <summary>
        /// Maps chart space onto the trace canvas in pixels, Y up.
        /// </summary>
        public Transform TraceTransform
        {
            get { return m_TraceTransform; }
        }

        #endregion

        #region Traces

        /// <summary>
        /// Finds or makes the X and Y axes with these keys and returns a trace on them, not yet
        /// graphed.
        /// </summary>
        public Trace GetNewTrace(string a_XAxisKey, string a_YAxisKey)
        {
            return new Trace(GetAxis(a_XAxisKey, AxisOrientation.X), GetAxis(a_YAxisKey, AxisOrientation.Y));
        }

        /// <summary>
        /// Graphs the trace: its path, drawn through TraceTransform, and its labels go on the
        /// canvas.
        /// </summary>
        public void AddTrace(Trace a_Trace, bool a_ViewEntireDataRange)
        {
            a_Trace.ParentChart = this;
            m_Traces.Add(a_Trace);

            Canvas.SetZIndex(a_Trace.Geometry, ZINDEX_TRACE);
            eleTraceCanvas.Children.Add(a_Trace.Geometry);
            foreach (ChartLabel l_Label in a_Trace.Labels)
                Trace_LabelAdded(a_Trace, l_Label);
            a_Trace.LabelAdded += Trace_LabelAdded;
            a_Trace.LabelRemoved += Trace_LabelRemoved;

            // The geometry is built in chart space; its transform takes it to the canvas.
            a_Trace.BuildGeometry();
            a_Trace.Geometry.Data.Transform = m_TraceTransform;

            if (a_ViewEntireDataRange)
                ViewEntireDataRange(false, false);
            UpdateTraceAdorners();
        }

        /// <summary>
        /// Undoes AddTrace and takes the trace off its axes. With a_RemoveUnusedAxes, an axis left
        /// with no trace goes too, threshold and all.
        /// </summary>
        public void RemoveTrace(Trace a_Trace, bool a_RemoveUnusedAxes)
        {
            m_Traces.Remove(a_Trace);
            eleTraceCanvas.Children.Remove(a_Trace.Geometry);
            foreach (ChartLabel l_Label in a_Trace.Labels)
                eleTraceCanvas.Children.Remove(l_Label);
            a_Trace.LabelAdded -= Trace_LabelAdded;
            a_Trace.LabelRemoved -= Trace_LabelRemoved;
            a_Trace.ParentChart = null;

            foreach (Axis l_Axis in new[] { a_Trace.XAxis, a_Trace.YAxis })
            {
                l_Axis.AttachedTracesInternal.Remove(a_Trace);
                if (a_RemoveUnusedAxes && l_Axis.AttachedTracesInternal.Count == 0)
                    RemoveAxis(l_Axis);
            }
            UpdateTraceAdorners();
        }

        /// <summary>
        /// Places each label of each graphed trace at its point, and marks every point that an
        /// axis threshold with HighlightPoints is over, in the threshold's colour.
        /// </summary>
        public void UpdateTraceAdorners()
        {
            foreach (UIElement l_Mark in m_HighlightMarks)
                eleTraceCanvas.Children.Remove(l_Mark);
            m_HighlightMarks.Clear();

            foreach (Trace l_Trace in m_Traces)
            {
                foreach (ChartLabel l_Label in l_Trace.Labels)
                {
                    Point l_Position = ChartToClientSpace(l_Trace.AlignPointWithAxis(l_Label.Location));
                    Canvas.SetLeft(l_Label, l_Position.X);
                    Canvas.SetTop(l_Label, l_Position.Y);
                }

                foreach (Axis l_Axis in new[] { l_Trace.XAxis, l_Trace.YAxis })
                {
                    if (!l_Axis.Threshold.HighlightPoints)
                        continue;
                    foreach (PointBlock l_Block in l_Trace.PointBlockList)
                    {
                        foreach (Point l_Point in l_Block.PointList)
                        {
                            if (l_Axis.Threshold.IsPointOver(l_Point))
                                AddHighlightMark(ChartToClientSpace(l_Trace.AlignPointWithAxis(l_Point)), l_Axis.Threshold.Color);
                        }
                    }
                }
            }
        }

        private void AddHighlightMark(Point a_Position, Color a_Color)
        {
            var l_Mark = new Ellipse();
            l_Mark.Width = HighlightSize;
            l_Mark.Height = HighlightSize;
            l_Mark.Fill = new SolidColorBrush(a_Color);
            l_Mark.IsHitTestVisible = false;
            Canvas.SetLeft(l_Mark, a_Position.X - HighlightSize / 2);
            Canvas.SetTop(l_Mark, a_Position.Y - HighlightSize / 2);
            Canvas.SetZIndex(l_Mark, ZINDEX_HIGHLIGHT);
            eleTraceCanvas.Children.Add(l_Mark);
            m_HighlightMarks.Add(l_Mark);
        }

        #endregion

        #region Axes

        private Axis GetAxis(string a_Key, AxisOrientation a_Orientation)
        {
            Axis l_Axis = m_Axes.Find(a => a.Key == a_Key && a.Orientation == a_Orientation);
            if (l_Axis == null)
            {
                l_Axis = new Axis(a_Key, a_Orientation, new AxisDrawOptions(), this);
                l_Axis.Label = a_Key;
                l_Axis.PropertyChanged += Axis_PropertyChanged;
                m_Axes.Add(l_Axis);
                PlaceAxis(l_Axis);
                eleTraceCanvas.Children.Add(l_Axis.Threshold.Geometry);
                l_Axis.Threshold.Show();
            }
            return l_Axis;
        }

        /// <summary>
        /// Y axes stand left of the traces and X axes under them, or on the far side when
        /// IsAltPosition is set.
        /// </summary>
        private void PlaceAxis(Axis a_Axis)
        {
            (a_Axis.Parent as Panel)?.Children.Remove(a_Axis);
            if (a_Axis.IsYAxis)
                (a_Axis.IsAltPosition ? eleRightAxes : eleLeftAxes).Children.Add(a_Axis);
            else
                (a_Axis.IsAltPosition ? eleTopAxes : eleBottomAxes).Children.Add(a_Axis);
        }

        private void RemoveAxis(Axis a_Axis)
        {
            m_Axes.Remove(a_Axis);
            a_Axis.PropertyChanged -= Axis_PropertyChanged;
            (a_Axis.Parent as Panel).Children.Remove(a_Axis);
            eleTraceCanvas.Children.Remove(a_Axis.Threshold.Geometry);
        }

        #endregion

        #region View

        public Rect GetCurrentRange()
        {
            return (Rect)GetValue(ViewProperty);
        }

        /// <summary>
        /// The view along the axis, in the axis's own units.
        /// </summary>
        public Range GetCurrentRange(Axis a_Axis)
        {
            Range l_Range = a_Axis.Range;
            return new Range(a_Axis.ApplyInverseScaleAndOffset(l_Range.Start), a_Axis.ApplyInverseScaleAndOffset(l_Range.End));
        }

        public Point ChartToClientSpace(Point a_Point)
        {
            return m_TraceTransform.Transform(a_Point);
        }

        /// <summary>
        /// Shows a_Range. With a_AddToHistory the old view is kept for UndoZoom.
        /// </summary>
        public void ViewRange(Rect a_Range, bool a_Animate, bool a_AddToHistory)
        {
            Rect l_Current = GetCurrentRange();
            if (a_AddToHistory)
                m_ZoomHistory.Push(l_Current);

            // The animation runs from the view shown to the new one and then stops, leaving the
            // new base value; without one, any running animation is dropped.
            BeginAnimation(ViewProperty, a_Animate ? new RectAnimation(l_Current, a_Range, ViewAnimationDuration, FillBehavior.Stop) : null);
            SetValue(ViewProperty, a_Range);
        }

        /// <summary>
        /// Views the union of the graphed traces' bounds. With nothing graphed the view stays; a
        /// flat extent gets some height or width so the transform stays invertible.
        /// </summary>
        public void ViewEntireDataRange(bool a_Animate, bool a_AddToHistory)
        {
            if (m_Traces.Count == 0)
                return;

            Rect l_Bounds = Rect.Empty;
            foreach (Trace l_Trace in m_Traces)
                l_Bounds.Union(l_Trace.AxisDerivedBounds);
            l_Bounds.Inflate(l_Bounds.Width == 0 ? 1 : 0, l_Bounds.Height == 0 ? 1 : 0);

            ViewRange(l_Bounds, a_Animate, a_AddToHistory);
        }

        /// <summary>
        /// Scales the view's width and height by the factor about its centre: 0.75 zooms in.
        /// </summary>
        public void ScaleBy(double a_Factor)
        {
            Rect l_View = GetCurrentRange();
            double l_Width = l_View.Width * a_Factor;
            double l_Height = l_View.Height * a_Factor;
            ViewRange(new Rect(l_View.X + (l_View.Width - l_Width) / 2, l_View.Y + (l_View.Height - l_Height) / 2, l_Width, l_Height), false, true);
        }

        /// <summary>
        /// Goes back to the last view kept; with none, nothing happens.
        /// </summary>
        public void UndoZoom(bool a_Animate)
        {
            if (m_ZoomHistory.Count > 0)
                ViewRange(m_ZoomHistory.Pop(), a_Animate, false);
        }

        private static void View_Changed(DependencyObject a_Chart, DependencyPropertyChangedEventArgs e)
        {
            (a_Chart as Chart).Refresh(false);
        }

        /// <summary>
        /// Brings everything drawn up to the view and canvas size. Thresholds are rebuilt only
        /// when a_RebuildThresholds is set, as their geometry reads the canvas size.
        /// </summary>
        private void Refresh(bool a_RebuildThresholds)
        {
            Rect l_View = GetCurrentRange();
            double l_ScaleX = eleTraceCanvas.ActualWidth / l_View.Width;
            double l_ScaleY = eleTraceCanvas.ActualHeight / l_View.Height;
            m_TraceTransform.Matrix = new Matrix(l_ScaleX, 0, 0, -l_ScaleY, -l_View.Left * l_ScaleX, eleTraceCanvas.ActualHeight + l_View.Top * l_ScaleY);

            // Clipping reads the view, so graphed traces are rebuilt.
            foreach (Trace l_Trace in m_Traces)
                l_Trace.BuildGeometry();

            foreach (Axis l_Axis in m_Axes)
            {
                if (a_RebuildThresholds)
                    l_Axis.Threshold.BuildGeometry();
                else
                    l_Axis.Threshold.UpdatePosition();
                l_Axis.Redraw();
            }
            UpdateTraceAdorners();
        }

        /// <summary>
        /// Pans the view by the given fractions of its width and height.
        /// </summary>
        private void BindNavigation(RoutedUICommand a_Command, Key a_Key, double a_FractionX, double a_FractionY)
        {
            CommandBindings.Add(new CommandBinding(a_Command, (sender, e) =>
            {
                Rect l_View = GetCurrentRange();
                l_View.Offset(l_View.Width * a_FractionX, l_View.Height * a_FractionY);
                ViewRange(l_View, false, false);
            }));
            InputBindings.Add(new KeyBinding(a_Command, a_Key, ModifierKeys.None));
        }

        #endregion

        #region Event Handlers

        private void eleTraceCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Refresh(true);
        }

        /// <summary>
        /// The chart takes focus when clicked, so the arrow keys reach it.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        private void Axis_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsAltPosition")
                PlaceAxis(sender as Axis);
        }

        private void Trace_LabelAdded(Trace a_Sender, ChartLabel a_Label)
        {
            Canvas.SetZIndex(a_Label, ZINDEX_LABEL);
            eleTraceCanvas.Children.Add(a_Label);
            UpdateTraceAdorners();
        }

        private void Trace_LabelRemoved(Trace a_Sender, ChartLabel a_Label)
        {
            eleTraceCanvas.Children.Remove(a_Label);
        }

        private void Trace_BoundsChangedStatic(Trace a_Sender, RangeChangedEventArgs e)
        {
            if (a_Sender.ParentChart == this)
                UpdateTraceAdorners();
        }

        private void ChartLabel_LabelChanged(object sender, RoutedEventArgs e)
        {
            UpdateTraceAdorners();
        }

        #endregion
    }
}
