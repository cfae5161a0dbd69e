/*
 * Defines four routed UI commands for moving a chart left, right, up or down, each built once in
 * the static constructor with display text from Language and a unique name.
 */
using System.Windows.Input;

namespace Valmebex.Graph
{
    public class ChartCommands
    {
        public static RoutedUICommand NavigateLeft { get; set; }
        public static RoutedUICommand NavigateRight { get; set; }
        public static RoutedUICommand NavigateUp { get; set; }
        public static RoutedUICommand NavigateDown { get; set; }

        /// <summary>
        /// Runs before the first access to any property, so no reader ever sees a null command.
        /// </summary>
        static ChartCommands()
        {
            NavigateLeft = new RoutedUICommand(Language.String_Commands_NavigateLeft, "ChartNavigateLeft", typeof(ChartCommands));
            NavigateRight = new RoutedUICommand(Language.String_Commands_NavigateRight, "ChartNavigateRight", typeof(ChartCommands));
            NavigateUp = new RoutedUICommand(Language.String_Commands_NavigateUp, "ChartNavigateUp", typeof(ChartCommands));
            NavigateDown = new RoutedUICommand(Language.String_Commands_NavigateDown, "ChartNavigateDown", typeof(ChartCommands));
        }
    }
}
