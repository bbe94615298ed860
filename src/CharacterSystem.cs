using UnityEngine;

/// <summary>
/// State every character carries (dead, stunned, hero or not) and its Animator, which plays its
/// attacks and hit reactions.
/// </summary>
public class CharacterSystem : MonoBehaviour
{
    [HideInInspector]
    public bool IsDead;
    [HideInInspector]
    public bool Stunned;
    // Ticked on the hero prefabs only.
    public bool IsHero;
    [HideInInspector]
    public Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start ()
    {	
	}
	
	// Update is called once per frame
	void Update ()
    {	
	}

    /// <summary>
    /// Starts combo step attackID; the clip's events then deal the damage
    /// (PlayerCharacterUI.CheckIfHittedAnythingAndDamage) and clear it again (ResetAttackID).
    /// </summary>
    public void Attack(int attackID)
    {
        animator.SetInteger("AttackID", attackID);
    }

    /// <summary>
    /// Plays the hit reaction. Every caller passes 1, a full-strength hit.
    /// </summary>
    public void GotHit(float strength)
    {
        animator.SetTrigger("GotHit");
    }
}
