/*
 * Empty behaviour whose attribute makes Unity add an AICharacterController to its object.
 */
using UnityEngine;

[RequireComponent (typeof (AICharacterController))]
public class AIInstance : MonoBehaviour 
{
	void Start () 
	{

	}
}
