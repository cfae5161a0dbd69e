/*
 * Holds one plotted data series, made of its point blocks, labels and the two axes that scale it,
 * and turns it into a single WPF Path. A change to the point block collection, or to a block in
 * it, runs UpdateMetrics, normally followed by BuildGeometry, unless redraw is suspended.
 * UpdateMetrics drops empty blocks, recomputes the data bounds and raises the bounds events.
 * BuildGeometry runs on the Path's dispatcher thread, clips the blocks against the parent chart's
 * current range and passes them to the renderer chosen by DrawOptions.DrawMode, which writes
 * figures into one StreamGeometry. Axis scaling through AlignPointWithAxis is applied while
 * drawing, so the stored points stay in data units.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Valmebex.Graph.Elements;
using Valmebex.Graph.DataModel;
using Valmebex.Graph.DataModel.EventArgs;
using Valmebex.Graph.DataModel.AxisCalculation;
using Path = System.Windows.Shapes.Path;

namespace Valmebex.Graph
{
    /// <summary>
    /// Stores a series of pointsets to be grahpped within the parent. Holds XAxis and YAXis definitions for that dataset.
    /// </summary>
    public class Trace
    {
        #region Variables

        private string m_Name = "";
        private ObservableCollection<ChartLabel> m_Labels = new ObservableCollection<ChartLabel>();
        /// <summary>
        /// Ordered point blocks; UpdateMetrics seeds its bounds from the first point of the first
        /// block and the last point of the last block, and each block becomes its own figure when
        /// drawn.
        /// </summary>
        private ObservableCollection<PointBlock> m_PointBlockList = new ObservableCollection<PointBlock>();
        private TraceDrawOptions m_DrawOptions = new TraceDrawOptions();
        /// <summary>
        /// The one Path handed out by Geometry; BuildGeometry keeps this object and only refills or
        /// replaces its Data, so a reference taken from Geometry stays valid across redraws.
        /// </summary>
        private Path m_Geometry = new Path();
        private Axis m_YAxis;
        private Axis m_XAxis;
        /// <summary>
        /// Data-space bounds of all points, written only by UpdateMetrics; an empty block list
        /// leaves a zero-size rect at the origin.
        /// </summary>
        private Rect m_Bounds = new Rect();
        /// <summary>
        /// While false, point and collection changes update neither the bounds nor the geometry
        /// until ResumeRedraw.
        /// </summary>
        private bool m_AutoRedraw = true;

        #endregion

        #region Properties
        
        /// <summary>
        /// Collection of all elements rendered within the Trace
        /// </summary>
        public ObservableCollection<ChartLabel> Labels
        {
            get
            {
                return m_Labels;
            }
        }
        
        /// <summary>
        /// Returns the bounds of the data contained within the trace
        /// </summary>
        public Rect DataBounds
        {
            get
            {
                // Not refreshed while redraw is suspended, because only UpdateMetrics writes
                // m_Bounds.
                return m_Bounds;
            }
        }

        /// <summary>
        /// Returns the bounds of the data contained within the trace. Includes metric conversion using the axis.
        /// </summary>
        public Rect AxisDerivedBounds
        {
            get
            {
                // Scales the two corners separately; a Rect built from two points orders them
                // itself, so an axis that reverses direction still gives a non-negative size.
                return new Rect(new Point(XAxis.ApplyScaleAndOffset(m_Bounds.Left), YAxis.ApplyScaleAndOffset(m_Bounds.Top)),new Point(XAxis.ApplyScaleAndOffset(m_Bounds.Right), YAxis.ApplyScaleAndOffset(m_Bounds.Bottom)));
            }
        }

        /// <summary>
        /// Returns a full graph-space data representation of the data within the trace
        /// </summary>
        public Path Geometry
        {
            get
            {
                return m_Geometry;
            }
        }
        /// <summary>
        /// Calling name of the trace, defaults to empty string
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Details on the drawing of the Trace. Includes Fill Modes and Colour defintions.
        /// </summary>
        public TraceDrawOptions DrawOptions
        {
            get
            {
                return m_DrawOptions;
            }
            set
            {
                m_DrawOptions = value;
            }
        }

        /// <summary>
        /// Point sets for one or more traces on the chart
        /// </summary>
        public ObservableCollection<PointBlock> PointBlockList
        {
            get
            {
                return m_PointBlockList;
            }
        }

        /// <summary>
        /// XAxis metric converter and line/boundary drawer
        /// </summary>
        public Axis XAxis
        {
            get { return m_XAxis; }
            set { m_XAxis = value; }
        }

        /// <summary>
        /// YAxis metric converter and line/boundary drawer
        /// </summary>
        public Axis YAxis
        {
            get { return m_YAxis; }
            set { m_YAxis = value; }
        }

        /// <summary>
        /// True if the trace is currently rendered in the graph
        /// </summary>
        public bool IsGraphed
        {
            // ParentChart can only be set from inside the assembly; BuildGeometry draws nothing
            // until it is set, because clipping needs the chart's current range.
            get { return ParentChart != null; }
        }

        public Chart ParentChart { get; internal set; }
        #endregion

        #region Construction & Destruction
        /// <summary>
        /// Both axes are dereferenced here, so they must be non-null; this trace is added to each
        /// axis's attached list.
        /// </summary>
        internal Trace(Axis x, Axis y)
        {
            m_PointBlockList.CollectionChanged += m_PointBlockList_CollectionChanged;
            // PointsChanged is static, so this handler hears every PointBlock and has to filter by
            // membership itself.
            PointBlock.PointsChanged += PointBlock_PointsChanged;
            m_Labels.CollectionChanged += m_Labels_CollectionChanged;
            m_XAxis = x;
            m_YAxis = y;
            m_XAxis.AttachedTracesInternal.Add(this);
            m_YAxis.AttachedTracesInternal.Add(this);
        }

       /// <summary>
       /// Raised by every trace on each bounds update, so assembly code can follow all traces
       /// through one subscription.
       /// </summary>
       internal static event BoundsChangedDelegate BoundsChangedStatic;

        /// <summary>
        /// Raised after the static event, and only when something has subscribed, with the same
        /// data-space bounds.
        /// </summary>
        public event BoundsChangedDelegate BoundsChanged;
        #endregion

        #region Data
        public event LabelsUpdatedDelegate LabelAdded;
        private void PointBlock_PointsChanged(object sender, System.EventArgs e)
        {
            if (m_AutoRedraw && m_PointBlockList.Contains(sender as PointBlock))
            {
                UpdateMetrics();
                // Checked again because TidyPoints inside UpdateMetrics removes the block if this
                // change left it empty; that removal raises CollectionChanged, which has already
                // rebuilt the geometry while redraw is on.
                if (m_PointBlockList.Contains(sender as PointBlock))
                {
                    BuildGeometry();
                }
            }
        }

        /// <summary>
        /// Any add, remove, move or reset of blocks recomputes the bounds and geometry while redraw
        /// is on; the change itself is not inspected.
        /// </summary>
        private void m_PointBlockList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (m_AutoRedraw)
            {
                UpdateMetrics();
                BuildGeometry();
            }
        }

        public event LabelsUpdatedDelegate LabelRemoved;

        /// <summary>
        /// Keeps each label's ParentTrace in step with membership and forwards the change; only Add
        /// and Remove are handled, so Replace, Move and Reset change no ParentTrace and raise no
        /// event.
        /// </summary>
        private void m_Labels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        foreach (ChartLabel newLabel in e.NewItems)
                        {
                            // Set before LabelAdded fires, so handlers already see the label
                            // linked to this trace.
                            newLabel.ParentTrace = this;

                            if (LabelAdded != null)
                            {
                                LabelAdded(this, newLabel);
                            }
                        }
                        break;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        foreach (ChartLabel removeLabel in e.OldItems)
                        {
                            // Cleared before LabelRemoved fires, so handlers already see the label
                            // detached.
                            removeLabel.ParentTrace=null;

                            if (LabelRemoved != null)
                            {
                                LabelRemoved(this,  removeLabel);
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Pair with ResumeRedraw around bulk edits, so each added block or point change does not
        /// trigger its own bounds pass and rebuild.
        /// </summary>
        public void SuspendRedraw()
        {
            m_AutoRedraw = false;
        }

        /// <summary>
        /// Recomputes even if nothing changed, so calling it without a prior SuspendRedraw still
        /// forces a full refresh.
        /// </summary>
        public void ResumeRedraw()
        {
            m_AutoRedraw = true;
            UpdateMetrics();
            BuildGeometry();
        }

        private void UpdateMetrics()
        {
            // Tidies first, so every remaining block has at least one point and the [0] and Count
            // - 1 indexing below cannot hit an empty list.
            TidyPoints();
            if (m_PointBlockList.Count > 0)
            {
                // Seeds from the first and the last point overall, and the scan then widens the
                // range. For X values 10, 3, 7, 0: the seeds give start 10 and end 0. The first
                // point is not below 10 but is above 0, so end becomes 10. Then 3 sets start, 7
                // changes nothing, and 0 sets start, giving 0 to 10.
                Range pbX = new Range(m_PointBlockList[0].PointList[0].X, m_PointBlockList[m_PointBlockList.Count - 1].PointList[m_PointBlockList[m_PointBlockList.Count - 1].PointList.Count - 1].X);
                Range pbY = new Range(m_PointBlockList[0].PointList[0].Y, m_PointBlockList[m_PointBlockList.Count - 1].PointList[m_PointBlockList[m_PointBlockList.Count - 1].PointList.Count - 1].Y);

                foreach (PointBlock pb in m_PointBlockList)
                {
                    foreach (Point p in pb.PointList)
                    {
                        // An else-if is enough here: after the first point, which is also the
                        // start seed, end is at least start, so no later point can be both below
                        // start and above end.
                        if (p.X < pbX.Start)
                        {
                            pbX.Start = p.X;
                        }
                        else if (p.X > pbX.End)
                        {
                            pbX.End = p.X;
                        }

                        if (p.Y < pbY.Start)
                        {
                            pbY.Start = p.Y;
                        }
                        else if (p.Y > pbY.End)
                        {
                            pbY.End = p.Y;
                        }
                    }
                }

                // A Rect built from two corners orders them itself, so Top holds the smallest Y
                // and Bottom the largest.
                m_Bounds = new Rect(new Point(pbX.Start, pbY.Start), new Point(pbX.End, pbY.End));
            }
            else
            {
                m_Bounds = new Rect(new Point(), new Point());
            }
            // Both events get the same bounds, each wrapped in its own argument object.
            BoundsChangedStatic(this, new RangeChangedEventArgs(m_Bounds));
            if (BoundsChanged != null)
            {
                BoundsChanged(this, new RangeChangedEventArgs(m_Bounds));
            }
        }

        /// <summary>
        /// Removes empty pointblocks
        /// </summary>
        private void TidyPoints()
        {
            for (int counter = 0; counter < m_PointBlockList.Count; counter++)
            {
                if (m_PointBlockList[counter].PointList.Count == 0)
                {
                    // Each removal raises CollectionChanged, which re-enters UpdateMetrics and
                    // BuildGeometry while redraw is on.
                    m_PointBlockList.Remove(m_PointBlockList[counter]);
                    // Removal shifts later blocks down one place, so the counter steps back to
                    // recheck the same index; with blocks A and B both empty, A is removed at 0,
                    // the counter returns to 0 and B is found there.
                    counter--;
                }
            }
        }

        /// <summary>
        /// Copies the block list so clipping walks a snapshot rather than the live observable
        /// collection; the copy holds the same PointBlock objects.
        /// </summary>
        private List<PointBlock> OptimizeData()
        {
            // Prepare
            List<PointBlock> Data = new List<PointBlock>(m_PointBlockList);

            // Clip
           Data = ClipDataToViewport(Data);
            return Data;
        }

        private bool ArePointWellDefined(Point a_SamplePoint, Point a_ComparePoint, Size a_PixelDimensions)
        {
            return true;
        }

        /// <summary>
        /// Builds new blocks that hold only the points needed to draw the part of each block that
        /// reaches the chart's current range. Segments are tested with axis-scaled end points
        /// against GetCurrentRange, while the points kept stay in data units, because the renderers
        /// scale them when drawing.
        /// </summary>
        private List<PointBlock> ClipDataToViewport(List<PointBlock> a_InputData)
        {
            List<PointBlock> Clipped = new List<PointBlock>();
            Rect CurrentRange = ParentChart.GetCurrentRange();

            Point localPerPixel = ParentChart.ChartToClientSpace(new Point(1, 1));
            Size Pixelation = new Size(Math.Abs(localPerPixel.X), Math.Abs(localPerPixel.Y));

            foreach (PointBlock block in a_InputData)
            {
                PointBlock bufferPointBlock = new PointBlock();

                // First and last are matched by value below, so a later point equal to the first
                // one also takes the first-point branch.
                Point firstPoint = block.PointList[0];
                Point lastPoint = block.PointList[block.PointList.Count - 1];

                // -------- CLIPPING PREFLIGHTS -------
                Point previousPoint = new Point();
                // Tells whether the point before the current one is already in the output; when it
                // is not, that point is inserted before the next visible point, so the drawn
                // segment starts from its true origin outside the range.
                bool pixelPointAdded = false;

                foreach (Point p in block)
                {
                    //Line start and End point normalised
                    Point p1P = AlignPointWithAxis(previousPoint);
                    Point p2P = AlignPointWithAxis(p);

                    // The first point is kept wherever it lies, which gives every output block a
                    // starting point.
                    if (p == firstPoint)
                    { 
                        // First Point of this PointBlock
                        bufferPointBlock.PointList.Add(p);
                        pixelPointAdded = true;
                    }
                    else if (p == lastPoint)
                    { 
                        // Last Point of this PointBlock
                        if (CurrentRange.DoesLineIntersect(p1P, p2P))
                        {
                            if (pixelPointAdded == false)
                            {
                                // Add in the last point, as it was not previously added
                                bufferPointBlock.PointList.Add(previousPoint);
                            }
                            if (ArePointWellDefined(p, previousPoint, Pixelation) == true)
                            {
                                bufferPointBlock.PointList.Add(p);
                            }
                        }
                    }
                    else if (CurrentRange.Contains(p2P) && CurrentRange.Contains(p1P) || CurrentRange.DoesLineIntersect(p1P, p2P))
                    {
                        // Any other Point which is in bounds, or passes through bounds.
                        if (pixelPointAdded == false)
                        {
                            // Need to insert the previous point, as we are during a clipping event, or have just started a firstpass
                            bufferPointBlock.PointList.Add(previousPoint);
                            pixelPointAdded = true;
                        }

                        if (ArePointWellDefined(p2P, p1P, Pixelation) == true)
                        {
                            bufferPointBlock.PointList.Add(p);
                        }
                    }
                    else
                    {
                        // Do Not Display
                        pixelPointAdded = false;
                    }

                    // Set for next iteration
                    previousPoint = p;
                }

                if (bufferPointBlock.PointList.Count > 0)
                {
                    Clipped.Add(bufferPointBlock);
                }
            }
            return Clipped;
        }

        #endregion

        #region Miscellaneous
        public override string ToString()
        {
            return string.Format("Trace - Name: {0}",m_Name);
        }

        #endregion

        #region Rendering
        public delegate void BoundsChangedDelegate(Trace sender, RangeChangedEventArgs e);

        public delegate void LabelsUpdatedDelegate(Trace sender, ChartLabel a_ChangedLabel);

        /// <summary>
        /// Rebuilds the Path's geometry from the clipped data; a call from another thread is re-run
        /// synchronously on the dispatcher that owns m_Geometry, because WPF objects may only be
        /// used from that thread.
        /// </summary>
        public void BuildGeometry()
        {
            if (!m_Geometry.Dispatcher.CheckAccess())
            {
                m_Geometry.Dispatcher.Invoke(new System.Action(BuildGeometry));
            }
            else
            {
                if (this.IsGraphed)
                {
                    List<PointBlock> Data = OptimizeData();
                    
                    StreamGeometry newPath = new StreamGeometry();
                    // The first build installs newPath; later builds reuse the existing
                    // StreamGeometry, which is cleared and reopened below.
                    if (!(this.Geometry.Data is StreamGeometry))
                    {
                        this.Geometry.Data = newPath;
                    }
                    newPath.FillRule = FillRule.EvenOdd;

                    // Bar mode throws before a geometry context is opened, so no context is left
                    // open.
                    if (DrawOptions.DrawMode == DrawMode.Bar)
                    {
                        throw new NotImplementedException("Bar Chart Not yet Implemented");
                    }

                    (Geometry.Data as StreamGeometry).Clear();
                    // All figures of all blocks go into this one context, so the trace stays a
                    // single Path however many blocks it has.
                    StreamGeometryContext context = (Geometry.Data as StreamGeometry).Open();
                    switch (DrawOptions.DrawMode)
                    {
                        case DrawMode.Exact:
                            RenderExact(context, Data);
                            break;
                        case DrawMode.State:
                            RenderState(context, Data);
                            break;
                        case DrawMode.Spike:
                            RenderSpike(context, Data);
                            break;
                        case DrawMode.Smooth:
                            // The context is closed before throwing, so the StreamGeometry is not
                            // left open.
                            context.Close();
                            throw new NotImplementedException("Smooth Chart Not yet Implemented");
                  
                    }
                    context.Close();

                    //Set Stroke
                    Binding strokeBind = new Binding();
                    // The bindings are re-created on every build with the current DrawOptions
                    // object as source, so a DrawOptions object assigned after a build is only
                    // picked up at the next build.
                    strokeBind.Source = this.DrawOptions;
                    strokeBind.Path = new PropertyPath("StrokeColour");
                    strokeBind.Mode = BindingMode.OneWay;
                    m_Geometry.SetBinding(Path.StrokeProperty, strokeBind);
                    
                    //Set Fill
                    Binding fillBind = new Binding();
                    fillBind.Source = this.DrawOptions;
                    fillBind.Path = new PropertyPath("FilledColour");
                    fillBind.Mode = BindingMode.OneWay;
                    m_Geometry.SetBinding(Path.FillProperty, fillBind);

                    //set Thickness
                    Binding thicknessBind = new Binding();
                    thicknessBind.Source = this.DrawOptions;
                    thicknessBind.Path = new PropertyPath("LineWidth");
                    thicknessBind.Mode = BindingMode.OneWay;
                    m_Geometry.SetBinding(Path.StrokeThicknessProperty, thicknessBind);

                    //set Snap To Pixel
                    m_Geometry.SnapsToDevicePixels = true;
                }
            }
        }
       
        /// <summary>
        /// Maps a data-space point into the axis-scaled space used for drawing, scaling X and Y
        /// each by its own axis.
        /// </summary>
        public Point AlignPointWithAxis(Point a_PointToChange)
        {
            return new Point(m_XAxis.ApplyScaleAndOffset(a_PointToChange.X), m_YAxis.ApplyScaleAndOffset(a_PointToChange.Y));
        }

        /// <summary>
        /// Undoes AlignPointWithAxis axis by axis, turning an axis-scaled point back into data
        /// units.
        /// </summary>
        public Point AlignPointWithAxisInverse(Point a_PointToChange)
        {
            return new Point(m_XAxis.ApplyInverseScaleAndOffset(a_PointToChange.X), m_YAxis.ApplyInverseScaleAndOffset(a_PointToChange.Y));
        }

        /// <summary>
        /// Draws each block as one filled figure that starts on a baseline, rises unstroked to the
        /// first point, strokes through the points and drops unstroked back. Only the data line is
        /// outlined, while the fill covers the area between the line and the baseline. Blocks of
        /// exactly one point are skipped.
        /// </summary>
        private void RenderExact(StreamGeometryContext context, List<PointBlock> a_Data)
        {
            foreach (PointBlock pb in a_Data)
            {
                foreach (Point p in pb)
                {
                    if (pb.PointList.Count != 1)
                    {
                        if (p == pb.PointList[0])
                        {
                            // UnderOver uses y = 0 as the baseline; any other fill mode uses x =
                            // 0, filling between the line and the Y axis.
                            if (m_DrawOptions.FillMode == TraceFillMode.UnderOver)
                            {
                                context.BeginFigure(this.AlignPointWithAxis(new Point(p.X, 0)), true, false);
                            }
                            else
                            {
                                context.BeginFigure(this.AlignPointWithAxis(new Point(0, p.Y)), true, false);
                            }
                            // For points (1,5), (2,7), (3,4) with UnderOver, the figure starts at
                            // (1,0), takes a hidden line to (1,5), stroked lines to (2,7) and
                            // (3,4), then a hidden line to (3,0), all after axis scaling.
                            context.LineTo(AlignPointWithAxis(p), false, true);
                        }
                        else
                        {
                            context.LineTo(AlignPointWithAxis(p), true, true);
                        }

                        // A separate if rather than an else, so at the last point its stroked
                        // segment is drawn first and the closing drop follows.
                        if (p == pb.PointList[pb.PointList.Count - 1])
                        {
                            if (m_DrawOptions.FillMode == TraceFillMode.UnderOver)
                            {
                                context.LineTo(AlignPointWithAxis(new Point(p.X, 0)), false, true);
                            }
                            else
                            {
                                context.LineTo(AlignPointWithAxis(new Point(0, p.Y)), false, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws step lines: the first point of each block opens a figure from the baseline as in
        /// RenderExact, every later point is joined to the previous one by a two-segment step from
        /// DrawStep, and the last point also drops back to the baseline.
        /// </summary>
        private void RenderState(StreamGeometryContext context, List<PointBlock> a_Data)
        {
            double divider = Math.Max(m_Bounds.Bottom, m_Bounds.Top) - m_Bounds.Height / 2;

            Point lastpoint = new Point();
            foreach (PointBlock pb in PointBlockList)
            {
                foreach (Point p in pb)
                {
                    Point currentPoint = new Point(p.X, p.Y);

                    if(p.Y < divider){
                        currentPoint.Y = 0;
                    }else if(p.Y > divider){
                        currentPoint.Y=1;
                    }
                    currentPoint = p;
                    
                    if (p == pb.PointList[0])
                    {
                        if (m_DrawOptions.FillMode == TraceFillMode.UnderOver)
                        {
                            context.BeginFigure(this.AlignPointWithAxis(new Point(currentPoint.X, 0)), true, false);
                        }
                        else
                        {
                            context.BeginFigure(this.AlignPointWithAxis(new Point(0, currentPoint.Y)), true, false);
                        }
                        context.LineTo(AlignPointWithAxis(currentPoint), false, true);
                    }
                    else if (p == pb.PointList[pb.PointList.Count - 1])
                    {
                        DrawStep(context, this.AlignPointWithAxis(lastpoint), this.AlignPointWithAxis(currentPoint));
                        if (m_DrawOptions.FillMode == TraceFillMode.UnderOver)
                        {
                            context.LineTo(AlignPointWithAxis(new Point(currentPoint.X, 0)), false, true);
                        }
                        else
                        {
                            context.LineTo(AlignPointWithAxis(new Point(0, currentPoint.Y)), false, true);
                        }
                    }
                    else
                    {
                         DrawStep(context,AlignPointWithAxis(lastpoint),AlignPointWithAxis(currentPoint));
                    }

                    // Keeps the unscaled point; DrawStep receives both ends after scaling.
                    lastpoint = currentPoint;
                }
            }
        }

        /// <summary>
        /// Both points arrive axis-scaled. From (1,2) to (3,5), mode A draws to (3,2) and then
        /// (3,5), holding the old level until the new sample; mode B draws to (1,5) and then (3,5),
        /// jumping at the old sample. A mode other than A or B adds no segment.
        /// </summary>
        private void DrawStep(StreamGeometryContext context, Point lastpoint, Point currentPointNormalised)
        {
            switch (this.DrawOptions.StateMode)
            {
                case StateMode.B:
                    context.LineTo(new Point(lastpoint.X, currentPointNormalised.Y), true, true);
                    context.LineTo(currentPointNormalised, true, true);
                    break;
                case StateMode.A:
                    context.LineTo(new Point(currentPointNormalised.X, lastpoint.Y), true, true);
                    context.LineTo(currentPointNormalised, true, true);
                    break;
            }
        }

        /// <summary>
        /// Draws each sample as a vertical spike from an edge of the axis-scaled bounds, inside
        /// closed filled figures whose ends sit on a base chosen from the data bounds.
        /// </summary>
        private void RenderSpike(StreamGeometryContext context, List<PointBlock> a_Data)
        {
            // The bounds stay put while the geometry is built, so they are scaled once.
            Rect spikeBounds = AxisDerivedBounds;
            {
                // The base is in data units: StateMode A uses Top, the smallest Y, with UnderOver
                // and Left otherwise; B uses Bottom, the largest Y, or Right; any other mode keeps
                // 0.
                double newBase = 0;
                if (DrawOptions.StateMode == StateMode.A)
                {
                    if (DrawOptions.FillMode == TraceFillMode.UnderOver)
                    {
                        newBase = m_Bounds.Top;
                    }
                    else
                    {
                        newBase = m_Bounds.Left;
                    }
                }
                if (DrawOptions.StateMode == StateMode.B)
                {
                    if (DrawOptions.FillMode == TraceFillMode.UnderOver)
                    {
                        newBase = m_Bounds.Bottom;
                    }
                    else
                    {
                        newBase = m_Bounds.Right;
                    }
                }

                foreach (PointBlock pb in PointBlockList)
                {
                    foreach (Point p in pb)
                    {
                        if (p == pb.PointList[0])
                        {
                            if (m_DrawOptions.FillMode == TraceFillMode.UnderOver)
                            {
                                // UnderOver starts the figure at (p.X, base); other fill modes
                                // start it at (base, p.Y), while the spikes themselves stay
                                // vertical.
                                context.BeginFigure(this.AlignPointWithAxis(new Point(p.X, newBase)), true, true);
                            }
                            else
                            {
                                context.BeginFigure(this.AlignPointWithAxis(new Point(newBase, p.Y)), true, true);
                            }
                            DrawSpike(context, spikeBounds, AlignPointWithAxis(p));
                        }
                        else if (p == pb.PointList[pb.PointList.Count - 1])
                        {
                            if (m_DrawOptions.FillMode == TraceFillMode.UnderOver)
                            {
                                // The last point returns to the base along unstroked lines, and
                                // the closed figure then joins back to its start.
                                context.LineTo(AlignPointWithAxis(new Point(p.X, newBase)), false, true);
                                context.LineTo(AlignPointWithAxis(new Point(p.X, newBase)), false, true);
                            }
                            else
                            {
                                context.LineTo(AlignPointWithAxis(new Point(newBase, p.Y)), false, true);
                                context.LineTo(AlignPointWithAxis(new Point(newBase, p.Y)), false, true);
                            }
  
                        }
                        else
                        {
                            DrawSpike(context, spikeBounds, AlignPointWithAxis(p));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each spike runs from the bounds edge at the point's X to the point and back, so all
        /// spikes share that edge. With axis-scaled Top at 0, point (4,6) in mode A adds lines to
        /// (4,0), (4,6) and (4,0); mode B uses Bottom instead.
        /// </summary>
        private void DrawSpike(StreamGeometryContext context, Rect a_Bounds, Point currentPoint)
        {
            switch (this.DrawOptions.StateMode)
            {
                case StateMode.A:
                    context.LineTo(new Point(currentPoint.X, a_Bounds.Top), true, true);
                    context.LineTo(currentPoint, true, true);
                    context.LineTo(new Point(currentPoint.X, a_Bounds.Top), true, true);
                    break;
                case StateMode.B:
                    context.LineTo(new Point(currentPoint.X, a_Bounds.Bottom), true, true);
                    context.LineTo(currentPoint, true, true);
                    context.LineTo(new Point(currentPoint.X, a_Bounds.Bottom), true, true);
                    break;
            }
        }
        #endregion
    }
}
