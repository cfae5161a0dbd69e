using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

using Valmebex.Graph.DataModel.AxisCalculation;

namespace Valmebex.Graph.DataModel
{
    public class PointBlock : IEnumerable
    {
        public delegate void PointChangedDelegate(object sender, System.EventArgs e);
	    /// <summary>
	    /// Static, so every PointBlock raises it, and sender identifies which block changed.
	    /// </summary>
	    public static event PointChangedDelegate PointsChanged;
        private ObservableCollection<Point> m_PointList = new ObservableCollection<Point>();
        private Range m_DataRange = new Range(0, 0);
		public PointBlock()
        {
			m_PointList.CollectionChanged += m_PointList_CollectionChanged;
        }
        private void m_PointList_CollectionChanged(object sender,
                                                NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only the added points are folded into the range, since the earlier points were
                // already counted.
                foreach (Point p in e.NewItems)
                {
                    m_DataRange.AddBound(p.Y);
                }
            }
            else
            {
                // Any other action, such as Remove or Reset, starts the range anew, as a new block
                // has it, and folds every current point's Y into it.
                m_DataRange = new Range(0, 0);
                foreach(Point p in m_PointList)
                {
                    m_DataRange.AddBound(p.Y);
                }
            }
            // Copied to a local so a handler unsubscribing between the null check and the call
            // cannot cause a null invocation.
            PointChangedDelegate handler = PointsChanged;
            if (handler != null)
            {
                // Raised after DataRange is updated, so listeners reading it here see this change.
                handler(this, new System.EventArgs());
            }
        }
        public ObservableCollection<Point> PointList
        {
            get { return m_PointList; }
            // The handler moves to the new collection, and its points count as a Reset.
            set
            {
                m_PointList.CollectionChanged -= m_PointList_CollectionChanged;
                m_PointList = value;
                m_PointList.CollectionChanged += m_PointList_CollectionChanged;
                m_PointList_CollectionChanged(m_PointList, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
	    public Range DataRange
	    {
	        get { return m_DataRange; }
	        set { m_DataRange = value; }
	    }
        public override string ToString()
        {
            return String.Format("{0} points: {1}", 
                                 m_PointList.Count,
                                 m_DataRange.ToString());
        }
        public IEnumerator GetEnumerator()
        {
            return m_PointList.GetEnumerator();
        }
    }
}
