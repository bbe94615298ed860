using UnityEngine;

/// <summary>
/// Base of PlayerCharacterUI; it has no behaviour of its own.
/// </summary>
public class ItemUI : MonoBehaviour
{
}
