/*
 * Declares empty component classes; the AI controller requires CharacterSystem and NavMeshAgent,
 * so Unity adds both when it is attached.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CharacterSystem))]
[RequireComponent(typeof(UnityEngine.NavMeshAgent))]
public class AINavAgentCharacterController : MonoBehaviour {}
public class PlayerCharacterTopdownController : MonoBehaviour {}
public class LockedChest : DamageManager {}
public class NPC : MonoBehaviour {}
