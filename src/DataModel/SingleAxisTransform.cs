using System;
using System.ComponentModel;

namespace Valmebex.Graph.DataModel
{
    /// <summary>
    /// Class defining the ability to transform a value in one dimension of an axis. In graphs, you will want to transform a live scrolling graph without actually changing the underlying data. A good example is a three hour time log where you would small portions at a time, but wish to keep the underlying data intact.
    /// </summary>
    public class SingleAxisTransform : INotifyPropertyChanged
    {
        public event EventHandler TransformChanged;

        private double m_Scale = 1.0;

        public double Scale
        {
            get { return m_Scale; }
            // PropertyChanged is raised before TransformChanged, and both fire on every assignment
            // even if the value is unchanged; Offset follows the same order.
            set
            {
                m_Scale = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Scale"));
                }
                if (TransformChanged != null)
                {
                    TransformChanged(this, new System.EventArgs());
                }
            }
        }

        private double m_Offset = 0.0;

        public double Offset
        {
            get { return m_Offset; }
            set
            {
                m_Offset = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Offset"));
                }
                if (TransformChanged != null)
                {
                    TransformChanged(this, new System.EventArgs());
                }
            }
        }

        public double Transform(double value)
        {
            return Transform(value, this.Offset, this.Scale);
        }

        public double InverseTransform(double value)
        {
            return InverseTransform(value, this.Offset, this.Scale);
        }

        /// <summary>
        /// Maps a value into the scaled space: value 10, scale 2, offset 5 gives 25.
        /// </summary>
        public static double Transform(double value, double offset, double scale)
        {
            return (value * scale) + offset;
        }

        /// <summary>
        /// Undoes the static Transform: (25 - 5) / 2 gives back 10. A scale of zero yields infinity
        /// or NaN under double arithmetic rather than an exception.
        /// </summary>
        public static double InverseTransform(double value, double offset, double scale)
        {
            return (value - offset) / scale;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
