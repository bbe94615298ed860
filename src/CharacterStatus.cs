/*
 * Handles a character's combat life cycle on top of DamageManager: incoming hits, experience,
 * levelling, mana regeneration, death and revival. ApplayDamage works out a miss, a critical hit
 * and defence from the attacker's and defender's CharacterStats. It then records the attacker,
 * lowers HP and drives notifications, HUD updates and sounds. Dead branches on the IsHero flag of
 * the CharacterSystem cached in Start: a hero triggers game over and a delayed loss screen, while
 * others pass experience to the recorded killer and are destroyed. Level progress is saved to
 * PlayerPrefsElite under keys built from the current character slot, and Start must run before the
 * other methods use their cached components.
 */
using UnityEngine;
using System.Collections;


public class CharacterStatus : DamageManager
{
	/// <summary>
	/// Particle spawned where this character lands a hit; ApplayDamage reads it from the attacker,
	/// not from the victim.
	/// </summary>
	public GameObject HitParticle;
	public GameObject LevelUpFx;
	private CharacterStats characterStats;
	/// <summary>
	/// Last attacker that landed a hit; ApplayDamage sets it and GiveExpToKiller reads it when this
	/// character dies.
	/// </summary>
	private GameObject killer;
	public string Name = "Player";
	/// <summary>
	/// Time of the last mana tick; it starts at zero, so the first tick happens once Time.time
	/// reaches 2 seconds.
	/// </summary>
	private float lastRegen;
	private CharacterSystem character;

	public AnimationClip DeathAnim;
	public GameObject PuffObject;

	[HideInInspector]
	public GameObject notificationManagerObj;
	
	public AudioClip TakeDamageSound;
	public AudioClip LevelUpTheme;
	public AudioClip GameOverTheme;
	public AudioClip DeathNoise;
	
	/// <summary>
	/// Caches the stats and CharacterSystem components the other methods rely on and marks the
	/// character alive; only the hero creates the notification manager object.
	/// </summary>
	void Start(){
		characterStats = GetComponent<CharacterStats> ();
		character = gameObject.GetComponent<CharacterSystem> ();
		character.IsDead = false;

		if (character.IsHero) {
			Instantiate (notificationManagerObj);
		}
	}
	
	/// <summary>
	/// Spawns the death puff at the puffPosition child after waitTime; Dead passes DeathAnim.length
	/// + 0.9, which is 0.1 s before RemoveCharacter destroys an enemy at DeathAnim.length + 1.0.
	/// </summary>
	IEnumerator PlayDelayedParticle(float waitTime){
		yield return new WaitForSeconds (waitTime);
		if(transform.FindChild("puffPosition") != null){
			Instantiate(PuffObject, transform.FindChild("puffPosition").transform.position, Quaternion.identity);
		}
		else if(characterStats.isEnemy){
			Debug.LogWarning(characterStats.name + " Doesnt Contain PuffPosition!");
		}
	}

	void Update ()
	{
		// Ticks every 2 seconds, restoring ManaRegen MP each time, and no mana is restored while
		// IsDead is set.
		if (!character.IsDead && Time.time - lastRegen >= 2.0f) {
			lastRegen = Time.time;
			characterStats.RestoreMP(characterStats.ManaRegen);
		}
	}

	/// <summary>
	/// Ignores hp and mp and only refreshes the health display through the HUD.
	/// </summary>
	public void DamageUpdate(int hp, int mp) {
		CharacterHUD.instance.UpdateHealthUI();
	}

	public void ApplayEXP(int expgot){		
		// Experience is ignored at the level cap (50) and above, and for non-heroes.
		if(character.IsHero && characterStats.Level < GameSettings._LevelCap){
			int SLOT = GameSettings._CurrentCharacterSlot;
			// The gained amount goes only to this HUD call; the value saved below is
			// characterStats.EXP as it stands after the call.
			CharacterHUD.instance.UpdateEXPUI_ADDEXP(expgot);

			// Saves only when the slot key passes PlayerPrefsElite verification.
			if(PlayerPrefsElite.VerifyInt("CHARACTER" + SLOT.ToString() + "_SLOT")){
				PlayerPrefsElite.SetInt("CHARACTER" + SLOT.ToString() + "_CurrentEXP", characterStats.EXP);
			}
		}
	}
	
	/// <summary>
	/// Advances one level: +3 status points, plus a skill point on even levels and on every level
	/// above 40, so level 41 earns one and level 39 does not; then carries over EXP, sets a new
	/// threshold, plays sound, unlocks achievements, saves, refreshes the HUD and refills HP and
	/// MP.
	/// </summary>
	public void LevelUp(){

		int SLOT = GameSettings._CurrentCharacterSlot;
		characterStats.Level++;
		characterStats.StatusPoints += 3;
		if(characterStats.Level % 2 == 0 || (characterStats.Level > 40)){
			characterStats.SkillPoints++;
			PlayerPrefsElite.SetInt("CHARACTER" + SLOT.ToString() + "_SkillPoints", characterStats.SkillPoints);
		}

		// Surplus EXP carries over because the old MaxEXP is subtracted before the threshold is
		// recomputed: 2600 EXP against 2500 leaves 100.
		characterStats.EXP -= characterStats.MaxEXP;
		// The threshold is Level squared divided by 0.04, that is times 25: reaching level 10
		// gives 2500 and level 11 gives 3025.
		characterStats.MaxEXP = (int)(Mathf.Pow (characterStats.Level, 2) / 0.04f);
//		FXSound
		if(GameSettings._Options_SFXEnabled){
			// Uses the second AudioSource on this object; the third plays the game-over theme and
			// the first the death noise.
			GetComponents<AudioSource>()[1].clip = LevelUpTheme;
			GetComponents<AudioSource>()[1].Play();
		}

		//Achievements 
		if(AchivementSystem.instance){
			// Levels 10, 20, 30, 40 and 50 each unlock their milestone ID; at 50 the character
			// class also selects one class-specific ID.
			switch(characterStats.Level){
			case 10:
				AchivementSystem.instance.UnlockFollowingAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_10");
				break;
			case 20:
				AchivementSystem.instance.UnlockFollowingAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_20");				
				break;
			case 30:
				AchivementSystem.instance.UnlockFollowingAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_30");				
				break;
			case 40:
				AchivementSystem.instance.UnlockFollowingAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_40");
				break;
			case 50:
				AchivementSystem.instance.UnlockFollowingAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_50");
				
				if(characterStats.characterClass == CharacterStats.CharacterClass.Mage)
					AchivementSystem.instance.UnlockFollowingAchievement("YOUR_ACHIEVEMENT_ID_MAGE_50");
				if(characterStats.characterClass == CharacterStats.CharacterClass.Archer)
					AchivementSystem.instance.UnlockFollowingAchievement("YOUR_ACHIEVEMENT_ID_ARCHER_50");
				if(characterStats.characterClass == CharacterStats.CharacterClass.Warrior)
					AchivementSystem.instance.UnlockFollowingAchievement("YOUR_ACHIEVEMENT_ID_WARRIOR_50");
				
				
				break;
			default:
				break;
			}
		}




		// Level, carried-over EXP and status points are saved after the new values are computed;
		// skill points were saved above only when they changed.
		PlayerPrefsElite.SetInt("CHARACTER" + SLOT.ToString() + "_Level", characterStats.Level);
		PlayerPrefsElite.SetInt("CHARACTER" + SLOT.ToString() + "_CurrentEXP", characterStats.EXP);
		PlayerPrefsElite.SetInt("CHARACTER" + SLOT.ToString() + "_StatusPoints", characterStats.StatusPoints);
		CharacterHUD.instance.UpdateLevelUI();

		// The Level Up text appears only when a LevelUpFx prefab is assigned; the effect is
		// parented to the character so it moves with it.
		if(LevelUpFx){
			GameObject go = (GameObject)Instantiate(LevelUpFx, gameObject.transform.position, Quaternion.Euler(0,180,180) );
			go.gameObject.transform.parent = gameObject.transform;

			NotificationManager.instance.AddNotification(NotificationManager.NotificationType.LevelUp, "Level Up!", transform, Color.yellow, 2);
		}


		characterStats.RestoreAllHP ();
		characterStats.RestoreAllMP ();
	}
	
	/// <summary>
	/// Passes this character's GetExpGiven value to the last attacker, if that object still exists
	/// and has a CharacterStatus.
	/// </summary>
	public void GiveExpToKiller(){
		if (killer && killer.GetComponent<CharacterStatus>()) {
			killer.GetComponent<CharacterStatus> ().ApplayEXP (characterStats.GetExpGiven ());
		}
	}

	public void AddParticle(Vector3 pos, GameObject _HitParticle){
		if (_HitParticle != null) {
			Instantiate (_HitParticle, pos, transform.rotation);
		}
	}

	/// <summary>
	/// Returns the HP damage dealt: 0 on a miss, on missing stats or on a fully absorbed hit, and
	/// otherwise at least 1.
	/// </summary>
	public override int ApplayDamage (int damage, GameObject attacker) { 
		if (attacker == null || attacker.GetComponent<CharacterStats> () == null || characterStats == null) {
			return 0;
		}
		// A roll of 0-99 plus the attacker's Accuracy below the defender's Evasion is a miss:
		// Accuracy 20 against Evasion 50 misses on rolls 0-29, a 30% chance.
		if (Random.Range (0, 100) + attacker.GetComponent<CharacterStats> ().Accuracy < characterStats.Evasion) {
			if (character.IsHero) {
				NotificationManager.instance.AddNotification (NotificationManager.NotificationType.DamagePlayer, "Miss", transform, Color.white , 0.5f);
			} else {
				NotificationManager.instance.AddNotification (NotificationManager.NotificationType.DamageEnemy, "Miss", transform, Color.white , 0.5f);
			}
			
			if(!character.IsHero){
				CharacterHUD.instance.UpdateEnemyHealthUI(characterStats.EnemyName, characterStats.GetHP(), characterStats.MaxHP);
			}
			
			return 0;
		}
		
		if (character) {
			character.GotHit(1.0f);
		}

		bool critical = false;
		bool hitAbsorbed = false;
		// A roll of 0-100 below CryticalHitChance is a critical, and so is every hit while the
		// attacker is in stealth, which the hit ends; the attacker needs a BuffManager here.
		if (Random.Range (0, 101) < attacker.GetComponent<CharacterStats> ().CryticalHitChance || attacker.GetComponent<BuffManager>().StealthMode) {
			attacker.GetComponent<BuffManager>().CancelStealthMode();

			critical = true;
			// CryticalHitDMG is a percent bonus: 40 damage with 50 gives 40 * 1.5 = 60.
			int tempDmgAmount = (int)(damage * (1 + attacker.GetComponent<CharacterStats> ().CryticalHitDMG * 0.01f));
			// When truncation leaves the critical no larger, for example 3 damage with 20 giving
			// (int)3.6 = 3, hitAbsorbed adds 1 to the final damage instead.
			if (tempDmgAmount <= damage) {
				hitAbsorbed = true;
			}
			damage = tempDmgAmount;
		}
		
		// Half of the total defence is subtracted: 60 damage against Defence 30 and armour 10
		// leaves 60 - 20 = 40.
		int healthDamage = damage - (int)((characterStats.Defence + characterStats.TotalArmorDefence) * 0.5f);
		if (healthDamage < 1) {
			// A positive value from buff stat 7 lets a weak hit drop to 0; otherwise every landed
			// hit deals at least 1.
			if (characterStats.GetBuffStatChange (7) > 0) {
				healthDamage = 0; // absorb hit
			} else {
				healthDamage = 1;
			}
		} else if (hitAbsorbed) {
			healthDamage++;
		}
		
		// Critical hits show with a trailing ! in yellow; normal hits are red on the hero and
		// white on enemies.
		if (!critical) {
			if (character.IsHero) {
				NotificationManager.instance.AddNotification (NotificationManager.NotificationType.DamagePlayer, healthDamage.ToString(), transform, Color.red , 0.5f);
			} else {
				NotificationManager.instance.AddNotification (NotificationManager.NotificationType.DamageEnemy, healthDamage.ToString(), transform, Color.white , 0.5f);
			}
		} else {
			if (character.IsHero) {
				NotificationManager.instance.AddNotification (NotificationManager.NotificationType.DamagePlayer, healthDamage.ToString() +"!", transform, Color.yellow , 0.5f);
			} else {
				NotificationManager.instance.AddNotification (NotificationManager.NotificationType.DamageEnemy, healthDamage.ToString() +"!", transform, Color.yellow , 0.5f);
			}
		}
		
		// Recorded before HP is reduced, so GiveExpToKiller can read the attacker that landed this
		// hit.
		killer = attacker;
		characterStats.ReduceHP (healthDamage);

		// Picks a random child of GotHitPositions for the attacker's hit particle; Random.Range
		// with ints excludes childCount.
		Transform pos = transform.FindChild("GotHitPositions");
		if(pos != null){
			AddParticle(pos.GetChild(Random.Range (0, pos.childCount)).position, attacker.GetComponent<CharacterStatus>().HitParticle);

		}

		CharacterHUD.instance.UpdateHealthUI();

		if(!character.IsHero){
			CharacterHUD.instance.UpdateEnemyHealthUI(characterStats.EnemyName, characterStats.GetHP(), characterStats.MaxHP);
		}
		if(GameSettings._Options_SFXEnabled && GetComponent<AudioSource>()){
			GetComponents<AudioSource>()[1].clip = TakeDamageSound;
			GetComponents<AudioSource>()[1].Play();
		}

		return healthDamage;
	}

	/// <summary>
	/// Leaves the death animation length plus one second before the object is destroyed.
	/// </summary>
	public void RemoveCharacter(){
		Destroy(gameObject, DeathAnim.length + 1.0f);
	}

	IEnumerator DelayedLostLevelUI(){
		yield return new WaitForSeconds(2.5f);
		EndOfLevelUI._EndOfLevel.LostTheLevel();
	}

	/// <summary>
	/// Revives in two steps: it clears the Dead animator flag after 1.5 s, then 0.6 s later marks
	/// the character alive and re-enables movement and input.
	/// </summary>
	IEnumerator DelayedRestoration(){
		yield return new WaitForSeconds(1.5f);
		character.animator.SetBool ("Dead", false);
		yield return new WaitForSeconds(0.6f);
		character.IsDead = false;
		GetComponent<CharacterController>().enabled = true;
		GameSettings._GameOver = false;
		GameSettings._DisableJoystick = false;
	}

	/// <summary>
	/// Reverses a hero death: restarts music if it is enabled, stops the looping game-over theme on
	/// the third AudioSource, refills HP and MP, then runs the delayed revival.
	/// </summary>
	public void RestoreDeath(){
		if(GameSettings._Options_MusicEnabled){
			MusicManager._instance.ToggleMusic(true);			
		}
		GetComponents<AudioSource>()[2].Stop();
		GetComponents<AudioSource>()[2].loop = false;
		characterStats.RestoreAllHP ();
		characterStats.RestoreAllMP ();
		
		StartCoroutine(DelayedRestoration());
	}

	public void Dead(){
		if(GameSettings._Options_SFXEnabled && character.IsHero && GetComponent<AudioSource>()){
			MusicManager._instance.ToggleMusic(false);
			GetComponents<AudioSource>()[2].clip = GameOverTheme;
			GetComponents<AudioSource>()[2].Play();
			GetComponents<AudioSource>()[2].loop = true;
		}
		// The death noise plays on the first AudioSource for heroes and enemies alike, when SFX is
		// on and a clip is set.
		if(GameSettings._Options_SFXEnabled && DeathNoise){
			GetComponents<AudioSource>()[0].clip = DeathNoise;
			GetComponents<AudioSource>()[0].Play();			
		}
		

		character.IsDead = true;
		character.animator.speed = 1.0f;
		StartCoroutine(PlayDelayedParticle(DeathAnim.length + 0.9f));
		// Stays disabled until DelayedRestoration turns it back on, which only happens on the
		// hero's revival path.
		GetComponent<CharacterController>().enabled = false;
		// Heroes and enemies use different animator parameters, Dead and Death; RestoreDeath
		// clears only Dead.
		if (character.IsHero) {
			GameSettings._GameOver = true;

			StartCoroutine(DelayedLostLevelUI());

			character.animator.SetBool ("Dead", true);
		}
		else {
			character.animator.SetBool ("Death", true);
			
			if (GetComponent<CharacterDie>()) {
				GetComponent<CharacterDie>().OnDead();
			}
			
			// Exp
			GiveExpToKiller ();
			
			// REMOVE
			RemoveCharacter ();
		}
	}
}
