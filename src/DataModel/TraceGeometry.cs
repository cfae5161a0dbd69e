/*
 * Holds a main Path plus a list of further Paths; both start as new empty objects, and the setters
 * replace them without checks.
 */
using System.Collections.Generic;
using System.Windows.Shapes;

namespace Valmebex.Graph.DataModel
{
    public class TraceGeometry
    {
        #region Properties
        public List<Path> Additional
        {
            get { return m_Additional; }
            set { m_Additional = value; }
        }

        public Path Trace
        {
            get{ return m_Trace; }
            set { m_Trace = value; }
        }

        #endregion

        #region Variables

        private Path m_Trace = new Path();
        private List<Path> m_Additional = new List<Path>();

        #endregion
    }
}
