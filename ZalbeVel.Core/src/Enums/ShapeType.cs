/*
 * Lists nine shape kinds, numbered zero for Box through eight for Path.
 */
namespace ZalbeVel.Core.Enums
{
    public enum ShapeType
    {
        Box,
        Circle,
        Star,
        Triangle,
        Oval,
        Diamond,
        Heart,
        ProgressCircle,
        Path
    }
}
