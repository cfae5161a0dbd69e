namespace Valmebex.Graph.DataModel
{
    /// <summary>
    /// Common base of the drawing settings of axes and traces.
    /// </summary>
    public abstract class DrawOptions
    {
    }
}
