using UnityEngine;

/// <summary>
/// Field type of PlayerCharacterUI.updateUI only; it has no behaviour of its own.
/// </summary>
public class UpdateUI : MonoBehaviour
{
}
