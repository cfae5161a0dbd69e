/*
 * Holds the settings an axis is drawn with: whether minor ticks appear and how many, the major and
 * minor tick lengths, the label font size, the axis width and a draw-mode flag. Each setter stores
 * the new value and then raises PropertyChanged with that property's name, so bound views can
 * redraw. Clone yields a separate object carrying the same seven settings.
 */
using System;
using System.Windows.Controls;

namespace Valmebex.Graph.DataModel
{
    public class AxisDrawOptions : DrawOptions, ICloneable, System.ComponentModel.INotifyPropertyChanged
    {
        #region ===| Instance Data |===

        /// <summary>
        /// The defaults show minor ticks, three of them. Major ticks are twice the minor length (10
        /// against 5), labels use font size 10 and the axis width is 40.
        /// </summary>
        private bool m_ShowMinorTicks = true;
        private bool m_DrawMode = false;

        private double m_MajorTickLength = 10;
        private double m_MinorTickLength = 5;
        private int m_MinorTickCount = 3;

        private double m_LabelFontSize = 10d;

        private double m_AxisWidth = 40;

        #endregion

        #region ===| Instance Properties |===

        public bool ShowMinorTicks
        {
            get { return m_ShowMinorTicks; }
            // There is no equality check or validation, so assigning the current value still
            // raises PropertyChanged. Any value, including zero or a negative number, is stored as
            // given, and every other setter here follows the same pattern.
            set 
            { 
                m_ShowMinorTicks = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ShowMinorTicks"));
            }
        }

        public bool DrawMode
        {
            get { return m_DrawMode; }
            set
            {
                m_DrawMode = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DrawMode"));
            }
        }

        public double MajorTickLength
        {
            get { return m_MajorTickLength; }
            set 
            { 
                m_MajorTickLength = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MajorTickLength"));
            }
        }

        public double MinorTickLength
        {
            get { return m_MinorTickLength; }
            set 
            { 
                m_MinorTickLength = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MinorTickLength"));
            }
        }

        public int MinorTickCount
        {
            get { return m_MinorTickCount; }
            set { 
                m_MinorTickCount = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MinorTickCount"));
            }
        }

        public double LabelFontSize
        {
            get { return m_LabelFontSize; }
            set { 
                m_LabelFontSize = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LabelFontSize"));
            }
        }

        public double AxisWidth
        {
            get { return m_AxisWidth; }
            set 
            {
                m_AxisWidth = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AxisWidth"));
            }
        }
        
        #endregion

        #region ===| Instance Methods |===

        /// <summary>
        /// Builds a new instance and copies the seven properties declared here through their
        /// setters. The new object starts with no PropertyChanged subscribers, so those assignments
        /// notify no one, and later edits to either object leave the other unchanged.
        /// </summary>
        public object Clone()
        {
            AxisDrawOptions ado = new AxisDrawOptions();

            ado.DrawMode = this.DrawMode;
            ado.ShowMinorTicks = this.ShowMinorTicks;
            ado.MajorTickLength = this.MajorTickLength;
            ado.MinorTickLength = this.MinorTickLength;
            ado.MinorTickCount = this.MinorTickCount;
            ado.LabelFontSize = this.LabelFontSize;
            ado.AxisWidth = this.AxisWidth;

            return ado;
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised after a setter stores its value. The event argument carries the property name as
        /// a string literal, which has to match the property name exactly for bindings to react.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
