/// <summary>
/// How a value is compared against a set amount (value less than, less or equal, equal, equal or
/// larger, larger than the amount).
/// </summary>
public enum CompareType { Less, LessEqual, Equal, EqualLarger, Larger }
