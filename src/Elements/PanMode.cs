using System;

namespace Valmebex.Graph.Elements
{
    /// <summary>
    /// Specifies how the chart can be panned
    /// </summary>
    public enum PanMode
    {
        Both,
        DragOnly,
        EdgeClick
    }

    /// <summary>
    /// Specifies the chart edges used for navigation
    /// </summary>
    [Flags]
    internal enum EdgeNavDirection
    {
        /// <summary>
        /// Flags can be combined, for example North | East is 6 for a corner. The value 1 is
        /// unused.
        /// </summary>
        None = 0,
        North = 2,
        East = 4,
        South = 8,
        West = 16
    }
}
