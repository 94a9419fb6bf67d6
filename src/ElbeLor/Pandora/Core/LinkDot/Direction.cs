/*
 * Lists the four grid directions used by LinkDot.
 */
namespace ElbeLor.Pandora.Core.LinkDot
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right,
    }
}
