/// <summary>
/// Declares no members; a value of this type defaults to 0.
/// </summary>
public enum WeaponType { }
