using System.Windows.Media;

namespace Valmebex.Graph.DataModel
{
    public static class FormattedTextExtensions
    {
        /// <summary>
        /// The width of the ink alone: Width less the overhangs at either end, so text placed at
        /// (centre - this / 2 - OverhangLeading) has its ink centred.
        /// </summary>
        public static double GetActualStringWidth(this FormattedText a_Text)
        {
            return a_Text.Width - a_Text.OverhangLeading - a_Text.OverhangTrailing;
        }
    }
}
