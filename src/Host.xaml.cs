/*
 * Runs a test window whose button handlers drive the Chart control. The buttons clear all traces,
 * add a trace of random values by date with a threshold and a label, show the whole data range,
 * scale by 0.75, show a fixed rectangle, undo a zoom and expand the first label. Each handler acts
 * only through Chart's own calls, so the order of button presses decides what is on screen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using Valmebex.Graph.Elements;

namespace Valmebex.Graph
{
    public partial class Host : Window
    {
        public Host()
        {
            InitializeComponent();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // The loop removes traces from a snapshot list, so RemoveTrace can change Chart.Traces
            // while the loop runs without breaking the enumeration.
            List<Trace> copy = new List<Trace>(Chart.Traces);
            foreach (Trace t in copy)
                Chart.RemoveTrace(t, true);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            Random random = new Random();

            DataModel.PointBlock p = new DataModel.PointBlock();
            
            Trace t = Chart.GetNewTrace("Example X Axis", "Example Y Axis");
            t.DrawOptions.DrawMode = DataModel.DrawMode.State;
            t.DrawOptions.StateMode = DataModel.StateMode.A;
            t.DrawOptions.StrokeColour = new SolidColorBrush(Colors.RoyalBlue);
            t.DrawOptions.FilledColour = new SolidColorBrush(Color.FromArgb(50, 0, 0, 200));

            int i = 100;
            DateTime date = DateTime.Now;
            // The X axis counts from midnight today, while the points below start at the current
            // time, so the first point lies somewhat after the axis origin.
            t.XAxis.AxisCalculator = DataModel.AxisCalculators.GetDateTimeCalculator(new DateTime(date.Year, date.Month, date.Day));
            t.YAxis.Threshold.Direction = DataModel.ThresholdDirection.Positive;
            t.YAxis.Threshold.Value = 50;
            t.YAxis.Threshold.Color = Colors.Red;
            t.DrawOptions.FillMode = DataModel.TraceFillMode.UnderOver;

            // The cast relies on the date calculator assigned just above; calc is used to turn
            // each date into an X value.
            DataModel.AxisCalculation.DateTimeAxisCalculator calc = t.XAxis.AxisCalculator as DataModel.AxisCalculation.DateTimeAxisCalculator;
            DateTime now = DateTime.Now;
            for (int j = 0; j < i; j++)
            {
                // This adds one point per day for 100 days. Random.Next(0, 100) excludes its upper
                // bound, so Y ranges from 0 to 99 and roughly half the points fall above the
                // threshold of 50.
                p.PointList.Add(new Point(calc.DateTimeToDouble(now), random.Next(0, 100)));
                now = now.AddDays(1);
            }
            
            t.PointBlockList.Add(p);
            t.Name = "Random Trace";
            t.YAxis.Transform.Scale = 4;
            t.XAxis.Transform.Scale = 1;
            
            ChartLabel label = new ChartLabel("This here\nis a label", "", new Point(10, 10));
            label.DrawMode = DataModel.LabelDrawMode.WhenTraceIsSelected;
            label.PointBrush = new SolidColorBrush(Colors.Orange);
            label.Retract(false);
            Chart.AddTrace(t, true);
            t.Labels.Add(label);
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            Chart.ViewEntireDataRange(true, true);
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            Chart.ScaleBy(0.75);
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            // Requests the view spanning 30 to 130 on both axes.
            Chart.ViewRange(new Rect(new Point(30, 30), new Size(100, 100)), true, true);
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            Chart.UndoZoom(true);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Expands the first trace's first label, as Add Trace creates; with none, it does nothing.
            if (Chart.Traces.Count > 0 && Chart.Traces[0].Labels.Count > 0)
                Chart.Traces[0].Labels[0].Expand(true);
        }
    }
}
