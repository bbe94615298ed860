/// <summary>
/// Declares no members, so a value of this type is only ever a cast integer, by default 0.
/// </summary>
public enum ItemType { }
