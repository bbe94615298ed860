using UnityEngine;
/// <summary>
/// Has no members; only the component itself is present.
/// </summary>
public class CharacterInventory : MonoBehaviour {
	

}
