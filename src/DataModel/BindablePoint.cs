/*
 * Wraps a WPF Point as a mutable, observable object. The X and Y setters replace the stored Point,
 * raise PropertyChanged for that coordinate and for "Point", then raise ValuesChanged with the old
 * point, the new point and their difference. The Point setter, FromPoint and the constructors all
 * go through those two setters, so each assignment notifies once per axis.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace Valmebex.Graph.DataModel
{
    public class BindablePoint : INotifyPropertyChanged
    {
        private Point m_Point = new Point();
        public double X
        {
            get => m_Point.X;
            set
            {
                Point l_OldPoint = m_Point;
                m_Point = new Point(value, m_Point.Y);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("X"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Point"));
                }
                // The vector is new minus old: going from (1,2) to X = 4 passes (3,0). It fires
                // even when the value is unchanged, giving a zero vector.
                if (ValuesChanged != null)
                    ValuesChanged(l_OldPoint, m_Point, m_Point - l_OldPoint);
            }
        }
        public double Y
        {
            get => m_Point.Y;
            set
            {
                Point l_OldPoint = m_Point;
                m_Point = new Point(m_Point.X, value);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Y"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Point"));
                }
                if (ValuesChanged != null)
                    ValuesChanged(l_OldPoint, m_Point, m_Point - l_OldPoint);
            }
        }
        public Point Point
        {
            get => m_Point;
            set
            {
                // Two ValuesChanged events result, and handlers of the first see the new X with
                // the old Y; "Point" is raised three times in total.
                X = value.X;
                Y = value.Y;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Point"));
            }
        }
        public BindablePoint() { }
        public BindablePoint(double a_X, double a_Y)
        {
            // No handler can be attached during construction, so these assignments raise nothing.
            X = a_X;
            Y = a_Y;
        }
        public BindablePoint(Point a_Point)
        {
            X = a_Point.X;
            Y = a_Point.Y;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public delegate void ValuesChangedDelegate(Point a_OldPoint, Point a_NewPoint, Vector a_VectorToNew);

        public event ValuesChangedDelegate ValuesChanged;

        public void FromPoint(Point a_Point)
        {
            X = a_Point.X;
            Y = a_Point.Y;
        }

        /// <summary>
        /// Matches by coordinates against either a Point or a BindablePoint; any other object falls
        /// back to the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Point _point)
                return X == _point.X && Y == _point.Y;
            else if (obj is BindablePoint _bindablePoint)
                return X == _bindablePoint.X && Y == _bindablePoint.Y;
            return base.Equals(obj);
        }
    }
}
