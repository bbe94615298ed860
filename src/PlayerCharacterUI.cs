/*
 * Drives the player's melee combo and attack steps. PlayerAttack1ButtonPress advances AttackID
 * through 1 to 3 and starts the attack on CharacterSystem, and ComboTimer, run one second later,
 * resets the combo. CheckIfHittedAnythingAndDamage applies the hit, by projectile for shooters.
 * The EnableMoveForward methods turn on timed forward motion that Update passes to CharacterMotor
 * each frame.
 */
using UnityEngine;
using System.Collections;

public class PlayerCharacterUI : ItemUI {
	#region variables
	[HideInInspector]
	public CharacterSystem character;
	private CharacterMotor characterMotor;

	[HideInInspector]
	public CharacterSkillManager characterSkill;

	[HideInInspector]
	public UpdateUI updateUI;
	
	#endregion variables

	[HideInInspector]
	public int AttackID = 0;
	
	int directionStep = 1;

    private bool isMoveForwardAttack = false;
    public float HowLongIsDirectionStep = 0.25f;
    public float moveSpeedOfComboAttack = 1f;

    private int directionStepSpecial = 1;
    private float moveSpeedOfComboAttackSpecial = 1f;
    private bool isRangedPerson = false;
    private bool isMoveForwardAttackSpecial = false;

	void Start()
    {
        isRangedPerson = GetComponent<CharacterStats>().doesShootProjectile;
		characterMotor = GetComponent<CharacterMotor>();
		
        if (gameObject.GetComponent<CharacterSystem>())
            character = gameObject.GetComponent<CharacterSystem>();
	}
	
	
	/// <summary>
	/// Returns the combo to its start and lets the character attack again.
	/// </summary>
	void ComboTimer()
	{
        AttackID = 0;
        characterMotor.isAttacking = false;
	}

    /// <summary>
    /// Every hit first calls StartDamage. Ranged characters then deal damage through DoDamage and
    /// launch a projectile for the current AttackID, while others use DoAttack.
    /// </summary>
    public void CheckIfHittedAnythingAndDamage()
    {
        gameObject.GetComponent<CharacterAttack>().StartDamage();

        if (isRangedPerson == true)
        {
            gameObject.GetComponent<CharacterAttack>().DoDamage(false, AttackID, 0, true);
            gameObject.GetComponent<CharacterAttack>().launchProjectile(AttackID);
        }
        else
            gameObject.GetComponent<CharacterAttack>().DoAttack(false, AttackID);
    }
    //MOVE STUFF START
    IEnumerator MoveForwardCanceller(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        isMoveForwardAttack = false;
    }


    IEnumerator MoveForwardCancellerSpecial(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        isMoveForwardAttackSpecial = false;
    }

    /// <summary>
    /// Sets a flag that a coroutine clears after HowLong. A second call before then starts another
    /// coroutine, and the earlier one can clear the flag first.
    /// </summary>
    public void EnableMoveForwardWhileAttackingSpecial(int direction, float HowLong, float moveSpeed)
    {
        isMoveForwardAttackSpecial = true;
        directionStepSpecial = direction;
        moveSpeedOfComboAttackSpecial = moveSpeed;
        StartCoroutine(MoveForwardCancellerSpecial(HowLong));
    }

    /// <summary>
    /// The duration comes from HowLongIsDirectionStep and the speed from moveSpeedOfComboAttack,
    /// where the special version takes both as arguments.
    /// </summary>
    public void EnableMoveForwardWhileAttacking(int direction)
    {
        isMoveForwardAttack = true;
        directionStep = direction;
        StartCoroutine(MoveForwardCanceller(HowLongIsDirectionStep));
    }
    //MOVE STUFF END

    public void ResetSkillID()
    {
        character.animator.SetInteger("SkillID", 0);
    }

    /// <summary>
    /// Clears the attacking flag and the animator's AttackID parameter, but keeps the field
    /// AttackID for the next press.
    /// </summary>
    public void ResetAttackID()
    {
        characterMotor.isAttacking = false;

        character.animator.SetInteger("AttackID", 0);
    }

	/// <summary>
	/// Ignored while attacking or stunned. Cancelling pending invokes first stops a ComboTimer from
	/// an earlier press from ending this combo.
	/// </summary>
	public void PlayerAttack1ButtonPress()
	{
        if (characterMotor.isAttacking == false && character.Stunned == false)
		{
			CancelInvoke();
			characterMotor.isAttacking = true;

			// AttackID cycles 1, 2, 3, 1 because 3 wraps to 0 before the increment.
			if(AttackID == 3)
				AttackID = 0;
			
			AttackID += 1;
			
			character.Attack(AttackID);
				
			// After CancelInvoke nothing is pending, so ComboTimer is scheduled one second after
			// each accepted press.
			if(IsInvoking() == false)
				Invoke("ComboTimer", 1);
		}
	}

    public void PlayerAttack2ButtonPress()
    {
    }

	void Awake()
	{

	}

    /// <summary>
    /// The normal and special steps are independent, so both can move the character in the same
    /// frame.
    /// </summary>
    void Update()
    {
        if (isMoveForwardAttack == true)
        {
            characterMotor.MoveWhileAttacking(directionStep, moveSpeedOfComboAttack);
        }

        if (isMoveForwardAttackSpecial == true)
        {
            characterMotor.MoveWhileAttacking(directionStepSpecial, moveSpeedOfComboAttackSpecial);
        }
    }
}
