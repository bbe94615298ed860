using UnityEngine;

/// <summary>
/// An enemy's rectangular charge area: the hero's rectangle (ProjectorColliderSetup_Player), but it
/// records the players inside it and damages them through characterAttack (set by ChargeAttacks).
/// </summary>
public class ProjectorColliderSetup : ProjectorColliderSetup_Player
{
    [HideInInspector]
    public CharacterAttack characterAttack;

    protected override string TargetTag { get { return "Player"; } }

    protected override CharacterAttack DamageDealer() { return characterAttack; }
}
