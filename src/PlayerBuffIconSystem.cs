using UnityEngine;

/// <summary>
/// The hero's buff icons on the HUD (BuffManager adds them, with a null sprite for buffs that have
/// no icon).
/// </summary>
public class PlayerBuffIconSystem : BuffIconSystem
{
    public static PlayerBuffIconSystem _instance;

    void Awake()
    {
        _instance = this;
    }
}
