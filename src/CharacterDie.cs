using UnityEngine;

public class CharacterDie : MonoBehaviour
{
	
	/// <summary>
	/// An empty hook that subclasses override to react to death.
	/// </summary>
	public virtual void OnDead()
	{
		
	}
	// Use this for initialization
	void Start ()
	{
		
	}
}
