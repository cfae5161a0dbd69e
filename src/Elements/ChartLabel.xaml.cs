/*
 * Provides a chart marker that shows a bullet, a summary line and a collapsible details area, with
 * edit boxes for changing both texts. Two flags, m_IsEditMode and m_IsExpanded, are the shared
 * state. Edit switches edit mode on, animates the boxes to the requested sizes, and can expand the
 * details and focus the summary box. ConfirmEdit or CancelEdit then closes edit mode. Only
 * ConfirmEdit copies the boxes' text into the display blocks and raises LabelChanged, which a
 * change of Location also raises. The storyboards EditModeOn, EditModeOff, Expand and Retract must
 * exist as resources, because FindResource throws when a key is missing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Valmebex.Graph.DataModel;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace Valmebex.Graph.Elements
{
    /// <summary>
    /// A marker point on a Trace that provides detail text about data
    /// </summary>
    public partial class ChartLabel : UserControl
    {
        #region Fields

        /// <summary>
        /// Nothing reads it yet; it is only stored, set through DrawMode or the four-argument
        /// constructor.
        /// </summary>
        LabelDrawMode m_DrawMode;
        /// <summary>
        /// Its ValuesChanged event is hooked in the parameterless constructor and forwarded as
        /// LabelChanged. The same instance is kept for the control's lifetime, so that subscription
        /// holds.
        /// </summary>
        BindablePoint m_Location = new BindablePoint();
        /// <summary>
        /// Backing store for ParentTrace; only code inside this assembly can assign it.
        /// </summary>
        Trace m_ParentTrace;
        /// <summary>
        /// Tracks whether the details area is shown. Expand sets it true and Retract sets it false;
        /// Edit and animated Expand read it to avoid expanding twice.
        /// </summary>
        bool m_IsExpanded = false;
        /// <summary>
        /// While true, Edit does nothing, so repeated calls do not restart the edit animations;
        /// ToggleEditMode is its only writer.
        /// </summary>
        bool m_IsEditMode = false;

        #endregion

        #region Events

        /// <summary>
        /// CLR wrapper over the routed LabelChangedEvent, raised after a confirmed edit and after a
        /// location change.
        /// </summary>
        public event RoutedEventHandler LabelChanged
        {
            add { AddHandler(LabelChangedEvent, value); }
            remove { RemoveHandler(LabelChangedEvent, value); }
        }

        /// <summary>
        /// CLR wrapper over LabelClickEvent, raised when the left mouse button is released over the
        /// label.
        /// </summary>
        public event RoutedEventHandler LabelClick
        {
            add { AddHandler(LabelClickEvent, value); }
            remove { RemoveHandler(LabelClickEvent, value); }
        }

        /// <summary>
        /// Bubbling strategy, so an ancestor element can handle the event for all of its labels
        /// with one handler.
        /// </summary>
        public static readonly RoutedEvent LabelChangedEvent = EventManager.RegisterRoutedEvent("LabelChanged",
            RoutingStrategy.Bubble, typeof(ChartLabelEventArgs), typeof(ChartLabel));

        public static readonly RoutedEvent LabelClickEvent = EventManager.RegisterRoutedEvent("LabelClick",
            RoutingStrategy.Bubble, typeof(ChartLabelEventArgs), typeof(ChartLabel));

        #endregion

        #region Constructors

        static ChartLabel()
        {

        }

        /// <summary>
        /// InitializeComponent must run first, because nearly every property below reads or writes
        /// named elements from the markup; the other constructors chain here for that reason.
        /// </summary>
        public ChartLabel()
        {
            InitializeComponent();
            // Hooked here so that every constructor path forwards location changes as
            // LabelChanged.
            m_Location.ValuesChanged += new BindablePoint.ValuesChangedDelegate(m_Location_ValuesChanged);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, then writes the texts straight into the
        /// display blocks rather than the edit boxes.
        /// </summary>
        public ChartLabel(string a_SummaryText, string a_DetailsText, Point a_Location)
            : this()
        {
            m_Location.FromPoint(a_Location);
            SummaryText = a_SummaryText;
            DetailsText = a_DetailsText;
        }

        /// <summary>
        /// The draw mode is stored only after the three-argument constructor has finished the
        /// location and texts.
        /// </summary>
        public ChartLabel(string a_SummaryText, string a_DetailsText, Point a_Location, LabelDrawMode a_DrawMode)
            : this(a_SummaryText, a_DetailsText, a_Location)
        {
            m_DrawMode = a_DrawMode;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Starts the on or off storyboard from the control's resources with Compose handoff, which
        /// layers it over any animation still running, then records the new state.
        /// </summary>
        private void ToggleEditMode(bool a_Status)
        {
            // Named constants serve as the case labels, since a switch over a bool needs constant
            // cases.
            const bool ON = true;
            const bool OFF = false;

            switch (a_Status)
            {
                case OFF:
                    this.BeginStoryboard(this.FindResource("EditModeOff") as Storyboard, HandoffBehavior.Compose);
                    break;
                case ON:
                    this.BeginStoryboard(this.FindResource("EditModeOn") as Storyboard, HandoffBehavior.Compose);
                    break;
            }

            m_IsEditMode = a_Status;
        }

        /// <summary>
        /// Animates width and height of both edit boxes from their current ActualWidth/ActualHeight
        /// to the targets over half a second. For example, a summary size of 200×30 grows a
        /// 120-wide box to 200 wide. HoldEnd keeps the final values as the boxes' effective Width
        /// and Height, which ConfirmEdit and CancelEdit later read back.
        /// </summary>
        private void ResizeTextBoxes(Size a_SummarySize, Size a_DetailsSize)
        {
            Duration LabelResizeDuration = new Duration(new TimeSpan(0, 0, 0, 0, 500));

            m_TextBox_Summary.BeginAnimation(WidthProperty, new DoubleAnimation(m_TextBox_Summary.ActualWidth,
                a_SummarySize.Width, LabelResizeDuration, FillBehavior.HoldEnd), HandoffBehavior.Compose);
            m_TextBox_Summary.BeginAnimation(HeightProperty, new DoubleAnimation(m_TextBox_Summary.ActualHeight,
                a_SummarySize.Height, LabelResizeDuration, FillBehavior.HoldEnd), HandoffBehavior.Compose);
            m_TextBox_Details.BeginAnimation(WidthProperty, new DoubleAnimation(m_TextBox_Details.ActualWidth,
                a_DetailsSize.Width, LabelResizeDuration, FillBehavior.HoldEnd), HandoffBehavior.Compose);
            m_TextBox_Details.BeginAnimation(HeightProperty, new DoubleAnimation(m_TextBox_Details.ActualHeight,
                a_DetailsSize.Height, LabelResizeDuration, FillBehavior.HoldEnd), HandoffBehavior.Compose);
        }

        /// <summary>
        /// Raises the bubbling LabelChanged event, carrying this label in the event args.
        /// </summary>
        private void FireLabelChanged()
        {
            RaiseEvent(new ChartLabelEventArgs(LabelChangedEvent, this));
        }

        #endregion

        #region Methods - Public

        /// <summary>
        /// Acts only when not already editing. The order is fixed: toggle edit mode, resize the
        /// boxes, expand if asked and not yet expanded, then focus the summary box.
        /// </summary>
        public void Edit(Size a_SummarySize, Size a_DetailsSize, bool a_ShowDetails, bool a_FocusKeyboard)
        {
            if (m_IsEditMode == false)
            {
                ToggleEditMode(true);
                ResizeTextBoxes(a_SummarySize, a_DetailsSize);

                if (a_ShowDetails && !m_IsExpanded)
                {
                    Expand(true);
                }
                if (a_FocusKeyboard)
                {
                    m_TextBox_Summary.Focus();
                }
            }
        }

        /// <summary>
        /// Does not check m_IsEditMode, so calling it outside an edit still copies the texts and
        /// raises LabelChanged.
        /// </summary>
        public void ConfirmEdit()
        {
            m_TextBlock_LabelSummary.Text = m_TextBox_Summary.Text;
            m_TextBlock_LabelDetails.Text = m_TextBox_Details.Text;
            // Both boxes shrink back to the summary block's width and keep the height held by the
            // earlier resize animation.
            ResizeTextBoxes(new Size(m_TextBlock_LabelSummary.ActualWidth, m_TextBox_Summary.Height),
                    new Size(m_TextBlock_LabelSummary.ActualWidth, m_TextBox_Details.Height));
            // Edit mode is turned off before the event fires, so handlers see the finished state.
            ToggleEditMode(false);
            FireLabelChanged();
        }

        /// <summary>
        /// Leaves the text blocks as they were and resets the edit boxes from them, keeping their
        /// one-way bindings; no change event is raised.
        /// </summary>
        public void CancelEdit()
        {
            m_TextBox_Summary.SetCurrentValue(TextBox.TextProperty, m_TextBlock_LabelSummary.Text);
            m_TextBox_Details.SetCurrentValue(TextBox.TextProperty, m_TextBlock_LabelDetails.Text);
            ResizeTextBoxes(new Size(m_TextBlock_LabelSummary.ActualWidth, m_TextBox_Summary.Height),
                new Size(m_TextBlock_LabelSummary.ActualWidth, m_TextBox_Details.Height));
            ToggleEditMode(false);
        }

        /// <summary>
        /// With animation, the Expand storyboard runs only if the label is not yet expanded.
        /// Without animation, the details border is set directly to full scale. Either way the flag
        /// ends true.
        /// </summary>
        public void Expand(bool a_Animate)
        {
            if (a_Animate)
            {
                if (!m_IsExpanded)
                    this.BeginStoryboard(this.FindResource("Expand") as Storyboard, HandoffBehavior.Compose);
            }
            else
            {
                // A LayoutTransform is used rather than a RenderTransform, so the details area's
                // scaled height also changes the space it takes in layout.
                m_Border_Details.LayoutTransform = new ScaleTransform(1, 1);
            }
            m_IsExpanded = true;
        }

        /// <summary>
        /// Unlike Expand, the animated path starts its storyboard even when already retracted, and
        /// it uses the default handoff instead of Compose.
        /// </summary>
        public void Retract(bool a_Animate)
        {
            if (a_Animate)
            {
                this.BeginStoryboard(this.FindResource("Retract") as Storyboard);
            }
            else
            {
                // A vertical scale of 0 collapses the details area to no layout height while
                // keeping its width.
                m_Border_Details.LayoutTransform = new ScaleTransform(1, 0);
            }
            m_IsExpanded = false;
        }

        #endregion

        #region Event Handlers

        private void m_Button_ConfirmEdit_Click(object sender, RoutedEventArgs e)
        {
            ConfirmEdit();
        }

        private void m_Button_CancelEdit_Click(object sender, RoutedEventArgs e)
        {
            CancelEdit();
        }

        /// <summary>
        /// The old point, new point and offset are ignored; any move simply counts as a label
        /// change.
        /// </summary>
        private void m_Location_ValuesChanged(Point a_OldPoint, Point a_NewPoint, Vector a_VectorToNew)
        {
            FireLabelChanged();
        }

        /// <summary>
        /// Buttons and edit boxes inside the label handle their own clicks, so only a click on the
        /// label itself raises LabelClick.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The base handler runs first, then LabelClick is raised.
            base.OnMouseLeftButtonUp(e);
            RaiseEvent(new ChartLabelEventArgs(LabelClickEvent, this));
        }

        #endregion

        #region Properties - Public

        public Trace ParentTrace
        {
            get { return m_ParentTrace; }
            internal set { m_ParentTrace = value; }
        }

        /// <summary>
        /// This and the following brush, text and size properties pass straight through to named
        /// markup elements and store nothing themselves.
        /// </summary>
        public Brush PointBrush
        {
            get { return m_Rectangle_Bullet.Fill; }
            set { m_Rectangle_Bullet.Fill = value; }
        }

        public Brush PointBorder
        {
            get { return m_Rectangle_Bullet.Stroke; }
            set { m_Rectangle_Bullet.Stroke = value; }
        }

        public Brush LabelBackground
        {
            get { return m_Border_Label.Background; }
            set { m_Border_Label.Background = value; }
        }

        public Brush LabelBorder
        {
            get { return m_Border_Label.BorderBrush; }
            set { m_Border_Label.BorderBrush = value; }
        }

        public LabelDrawMode DrawMode
        {
            get { return m_DrawMode; }
            set { m_DrawMode = value; }
        }

        /// <summary>
        /// The setter writes X and Y into the existing BindablePoint instead of replacing it, so
        /// the ValuesChanged subscription made in the constructor stays attached.
        /// </summary>
        public Point Location
        {
            get { return m_Location.Point; }
            set
            {
                m_Location.X = value.X;
                m_Location.Y = value.Y;
            }
        }

        /// <summary>
        /// Reads and writes the display block, not the edit box, so during an edit it returns the
        /// text from before the edit until ConfirmEdit copies it across.
        /// </summary>
        public string SummaryText
        {
            get { return m_TextBlock_LabelSummary.Text; }
            set { m_TextBlock_LabelSummary.Text = value; }
        }

        public double SummaryTextSize
        {
            get { return m_TextBlock_LabelSummary.FontSize; }
            set { m_TextBlock_LabelSummary.FontSize = value; }
        }

        public Brush SummaryTextBrush
        {
            get { return m_TextBlock_LabelSummary.Foreground; }
            set { m_TextBlock_LabelSummary.Foreground = value; }
        }

        /// <summary>
        /// Like SummaryText, this reflects the details display block, not the details edit box.
        /// </summary>
        public string DetailsText
        {
            get { return m_TextBlock_LabelDetails.Text; }
            set { m_TextBlock_LabelDetails.Text = value; }
        }

        public double DetailsTextSize
        {
            get { return m_TextBlock_LabelDetails.FontSize; }
            set { m_TextBlock_LabelDetails.FontSize = value; }
        }

        public Brush DetailsTextBrush
        {
            get { return m_TextBlock_LabelDetails.Foreground; }
            set { m_TextBlock_LabelDetails.Foreground = value; }
        }

        #endregion
    }

    /// <summary>
    /// Event args for events raised by a ChartLabel
    /// </summary>
    public class ChartLabelEventArgs : RoutedEventArgs
    {
        #region Fields

        ChartLabel m_ChangedLabel;

        #endregion

        #region Constructors

        /// <summary>
        /// Binds the args to the given routed event and stores the label that raised it.
        /// </summary>
        public ChartLabelEventArgs(RoutedEvent a_RoutedEvent, ChartLabel a_ChangedLabel)
            : base(a_RoutedEvent)
        {
            m_ChangedLabel = a_ChangedLabel;
        }

        #endregion
    }
}
