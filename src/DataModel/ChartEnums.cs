using Valmebex.Graph.Elements;
using System.Windows.Controls;
using System.Windows;
namespace Valmebex.Graph.DataModel
{
    /// <summary>
    /// Specifies how a trace will fill from its current point and
    /// the next point. Used when the DrawMode is Exact.
    /// </summary>
    public enum TraceFillMode
    {
        LeftRight,
        UnderOver
    }

    /// <summary>
    /// Specifies the major time unit to display on a time axis
    /// </summary>
    public enum TimeUnit
    {
        Years,
        Months,
        Weeks,
        Days,
        ThreeHours,
        Hours,
        QuarterHour,
        Minutes,
        Seconds,
        Milliseconds
    }

    public enum LabelDrawMode
    {
        Always,
        WhenTraceIsSelected
    }

    /// <summary>
    /// Specifies the orientation of an axis
    /// </summary>
    public enum AxisOrientation
    {
        X,
        Y
    }


    /// <summary>
    /// Specifies the level of drawing detail to use when rendering the trace
    /// </summary>
    public enum DrawMode
    {
        Exact,
        Smooth,
        State,
        Bar,
        Spike
    }

    /// <summary>
    /// Specifies which state to use when the DrawMode is set to State
    /// </summary>
    public enum StateMode
    {
        A,
        B
    }

    /// <summary>
    /// Specifies the behavior of the left mouse button on the chart
    /// </summary>
    public enum ChartDragMode
    {
        RegionZoom,
        Pan
    }

    /// <summary>
    /// Specifies the style of gridlines to use on major divisions
    /// of the axis range
    /// </summary>
    public enum GridType
    {
        Both,
        BothWithMinorTicks,
        YAxisOnly,
        YAxisOnlyWithMinorTicks,
        XAxisOnly,
        XAxisOnlyWithMinorTicks,
        /// <summary>
        /// Set explicitly to 7, leaving 6 unused, so stored or cast integer values stay tied to
        /// None.
        /// </summary>
        None = 7
    }

    public enum ThresholdDirection
    {
        Neutral,
        /// <summary>
        /// Only Positive and Negative draw a gradient or match points in Threshold. Neutral draws a
        /// bare line, and Unused draws nothing.
        /// </summary>
        Positive,    // measurement increases as it goes toward opposite axis (up if y-axis, right if x-axis)
        Negative,    // measurement decreases as it goes toward opposite axis
        Unused
    }


    public enum PointHighlightType
    {
        Blob,
        Circle,
        Cross,
        Label,
        None,
        Trace
    }
}
