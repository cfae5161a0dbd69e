/*
 * Holds the drawing settings for one trace (draw mode, line width, stroke and fill brushes, fill
 * mode and state mode) and reports each change through PropertyChanged so that bound views can
 * react. Every setter stores the new value before raising the event with the property's name, so
 * handlers read the updated value. Clone gives a separate settings object that can be edited
 * without notifying the original's listeners.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;

namespace Valmebex.Graph.DataModel
{
    public class TraceDrawOptions : DrawOptions, ICloneable, INotifyPropertyChanged
    {
        public TraceDrawOptions()
        {
        }

        private DrawMode m_DrawMode;

        public DrawMode DrawMode
        {
            get { return m_DrawMode; }
            set
            {
                m_DrawMode = value;
                // The event is raised on every assignment, even when the value is unchanged,
                // because no equality check is made first.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DrawMode"));
                }
            }
        }

        private double m_LineWidth = 1.0;

        public double LineWidth
        {
            get { return m_LineWidth; }
            set
            {
                m_LineWidth = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LineWidth"));
                }
            }
        }

        /// <summary>
        /// New options start with a black stroke and a transparent fill, so the fill has no visible
        /// colour until FilledColour is assigned.
        /// </summary>
        private Brush m_StrokeColour = Brushes.Black;

        public Brush StrokeColour
        {
            get { return m_StrokeColour; }
            set
            {
                m_StrokeColour = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("StrokeColour"));
                }
            }
        }

        private Brush m_FilledColour = Brushes.Transparent;

        public Brush FilledColour
        {
            get { return m_FilledColour; }
            set
            {
                m_FilledColour = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FilledColour"));
                }
            }
        }

        private TraceFillMode m_FillMode = TraceFillMode.UnderOver;

        public TraceFillMode FillMode
        {
            get { return m_FillMode; }
            set
            {
                m_FillMode = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FillMode"));
                }
            }
        }

        private StateMode m_StateMode;

        public StateMode StateMode
        {
            get { return m_StateMode; }
            set
            {
                m_StateMode = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("StateMode"));
                }
            }
        }

        /// <summary>
        /// Copies the six properties through the public setters onto a fresh instance, which has no
        /// subscribers yet, so no PropertyChanged handler is called. Brushes are copied as
        /// references, so the clone and this object share the same Brush instances.
        /// </summary>
        public object Clone()
        {
            TraceDrawOptions options = new TraceDrawOptions();
            options.DrawMode = this.DrawMode;
            options.FilledColour = this.FilledColour;
            options.LineWidth = this.LineWidth;
            options.StrokeColour = this.StrokeColour;
            options.FillMode = this.FillMode;
            options.StateMode = this.StateMode;
            return options;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// This stays null until a handler subscribes, which is why every setter checks it before
        /// raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
