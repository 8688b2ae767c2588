/// <summary>
/// How much of a creature's damage range an estimate counts: Low its minimum, Medium the integer
/// midpoint of minimum and maximum, High its maximum.
/// </summary>
public enum Priority { Low, Medium, High }
