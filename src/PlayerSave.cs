/*
 * Empty behaviour that only makes Unity require a CharacterSystem on its object.
 */
using UnityEngine;

[RequireComponent (typeof (CharacterSystem))]
public class PlayerSave : MonoBehaviour
{
}
