using UnityEngine;

/// <summary>
/// Field type of PlayerCharacterUI.characterSkill only; it has no behaviour of its own.
/// </summary>
public class CharacterSkillManager : MonoBehaviour
{
}
