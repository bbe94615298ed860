using UnityEngine;

/// <summary>
/// An enemy's spinning circular charge area: the hero's circle (ProjectorColliderSetup2_Player), but
/// it records the players inside it and damages them through characterAttack (set by ChargeAttacks).
/// </summary>
public class ProjectorColliderSetup2 : ProjectorColliderSetup2_Player
{
    [HideInInspector]
    public CharacterAttack characterAttack;

    protected override string TargetTag { get { return "Player"; } }

    protected override CharacterAttack DamageDealer() { return characterAttack; }
}
