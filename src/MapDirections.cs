using System;

/// <summary>
/// The eight compass directions a creature can move, attack or hit in, as flags. Bit i (value 1 &lt;&lt; i)
/// goes clockwise from North, so turning a direction by 45 degrees moves it one bit up.
/// </summary>
[Flags]
public enum MapDirections
{
    North = 1 << 0,
    NorthEast = 1 << 1,
    East = 1 << 2,
    SouthEast = 1 << 3,
    South = 1 << 4,
    SouthWest = 1 << 5,
    West = 1 << 6,
    NorthWest = 1 << 7
}
