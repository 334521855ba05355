/*
 * Declares a parameterless void delegate that handlers of this notification must match.
 */
namespace dp
{
    public delegate void PgTargetPlotListChange();
}
