/*
 * Caches its object's required CharacterSystem in character at Start.
 */
using UnityEngine;

[RequireComponent (typeof (CharacterSystem))]
public class PlayerInstance : MonoBehaviour
{	
	public CharacterSystem character;
	
	void Start ()
	{
		character = GetComponent<CharacterSystem>();
	}
}
