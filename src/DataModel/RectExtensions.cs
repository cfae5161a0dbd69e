using System;
using System.Windows;

namespace Valmebex.Graph.DataModel
{
    public static class RectExtensions
    {
        /// <summary>
        /// True when any part of the segment from a_Start to a_End lies in the rect, a segment
        /// wholly inside included. The segment is clipped edge by edge (Liang-Barsky): each edge
        /// narrows the part of the segment, 0 to 1, that lies on its inner side.
        /// </summary>
        public static bool DoesLineIntersect(this Rect a_Rect, Point a_Start, Point a_End)
        {
            double l_DeltaX = a_End.X - a_Start.X;
            double l_DeltaY = a_End.Y - a_Start.Y;
            double[] l_Toward = { -l_DeltaX, l_DeltaX, -l_DeltaY, l_DeltaY };
            double[] l_Inside = { a_Start.X - a_Rect.Left, a_Rect.Right - a_Start.X, a_Start.Y - a_Rect.Top, a_Rect.Bottom - a_Start.Y };
            double l_Enter = 0;
            double l_Leave = 1;

            for (int l_Edge = 0; l_Edge < 4; l_Edge++)
            {
                if (l_Toward[l_Edge] == 0)
                {
                    // Parallel to this edge: wholly outside it or never crossing it.
                    if (l_Inside[l_Edge] < 0)
                        return false;
                }
                else
                {
                    double l_Cross = l_Inside[l_Edge] / l_Toward[l_Edge];
                    if (l_Toward[l_Edge] < 0)
                        l_Enter = Math.Max(l_Enter, l_Cross);
                    else
                        l_Leave = Math.Min(l_Leave, l_Cross);
                    if (l_Enter > l_Leave)
                        return false;
                }
            }
            return true;
        }
    }
}
