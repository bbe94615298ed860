/*
 * Spawns short-lived on-screen text notifications from prefabs, one prefab per NotificationType,
 * and shows the area name when a level starts. Callers reach the lazily found singleton and call
 * AddNotification. CreateNotification instantiates the prefab under this object, makes it follow
 * or places it near a transform, sets its text and colour and destroys it after the given time.
 * Damage notifications are dropped when GameSettings turns damage numbers off.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour {

	public GameObject DamagePlayerNotification;
	public GameObject DamageEnemyNotification;
	public GameObject ItemFoundNotification;
	public GameObject LevelUpNotification;
	public GameObject AreaNameNotification;
	public GameObject GoldNotification;
	public GameObject UniqueEnemySpawnedNotification;

	private static NotificationManager _instance;

	/// <summary>
	/// Finds the scene's NotificationManager on first use and caches it; it returns null when none
	/// exists.
	/// </summary>
	public static NotificationManager instance{
		get{
			if(_instance == null){
				_instance = FindObjectOfType<NotificationManager>();
			}

			return _instance;
		}
	}

	void Start(){
		// The level index is offset by 2: _CurrentLevel 3 shows an interior name picked by the
		// saved entrance ID, clamped to at most 2; _CurrentLevel 4 shows LevelNames[2]; values
		// below 2 only log a warning.
		int level = GameSettings._CurrentLevel - 2 ;
		if(level == 1){
			int entraceID = PlayerPrefs.GetInt("STAGE_EntranceID");
			if(entraceID > 2){
				entraceID = 2;
			}
			AddNotification(NotificationType.AreaEnteredName, StageInformation.instance.InteriorNames[entraceID], PlayerManager._Player.transform, Color.yellow, 3.5f);
		}else if(level >= 0){
			AddNotification(NotificationType.AreaEnteredName, StageInformation.instance.LevelNames[level], PlayerManager._Player.transform, Color.yellow, 3.5f);
		}else{
			Debug.LogWarning("Game not started from Main Menu, (Something might not be working correctly)");
		}
	}

	public enum NotificationType{
		DamagePlayer,//0
		DamageEnemy,//1
		ItemFound,//2
		LevelUp,//3
		AreaEnteredName,//4
		AddGold,//5
		UniqueEnemySpawned,//6
	}

	public void AddNotification(NotificationType notificationTypeToDisplay, string textMSG, Transform spawnPosition, Color textColor, float howLongItIsDisplayed = 0.5f){

		// Each type maps to exactly one prefab field, and only the two damage types depend on the
		// damage numbers option.
		if(notificationTypeToDisplay == NotificationType.DamagePlayer && GameSettings._Options_DamageNumbersEnabled){
			CreateNotification(DamagePlayerNotification, textMSG, spawnPosition, textColor, howLongItIsDisplayed);		
		}
		if(notificationTypeToDisplay == NotificationType.DamageEnemy && GameSettings._Options_DamageNumbersEnabled){
			CreateNotification(DamageEnemyNotification, textMSG, spawnPosition, textColor, howLongItIsDisplayed);			
		}
		if(notificationTypeToDisplay == NotificationType.ItemFound){
			CreateNotification(ItemFoundNotification, textMSG, spawnPosition, textColor, howLongItIsDisplayed);			
		}
		if(notificationTypeToDisplay == NotificationType.LevelUp){
			CreateNotification(LevelUpNotification, textMSG, spawnPosition, textColor, howLongItIsDisplayed);			
		}
		if(notificationTypeToDisplay == NotificationType.AreaEnteredName){
			CreateNotification(AreaNameNotification, textMSG, spawnPosition, textColor, howLongItIsDisplayed);			
		}
		if(notificationTypeToDisplay == NotificationType.AddGold){
			CreateNotification(GoldNotification, textMSG, spawnPosition, textColor, howLongItIsDisplayed);			
		}
		if(notificationTypeToDisplay == NotificationType.UniqueEnemySpawned){
			CreateNotification(UniqueEnemySpawnedNotification, textMSG, spawnPosition, textColor, howLongItIsDisplayed);			
		}

	}

	 void CreateNotification(GameObject noticationToCreate, string textMSG, Transform spawnPosition, Color textColor, float howLongItIsDisplayed){
		// Parented to this manager, so every notification sits under its object.
		GameObject notification = (Instantiate(noticationToCreate) as GameObject);
		notification.transform.SetParent(this.transform);

		// A NotificationFollowCharacter component tracks the transform; without one, the text is
		// placed once, 2.5 units above it, and stays there.
		if(notification.GetComponent<NotificationFollowCharacter>() != null){
			notification.GetComponent<NotificationFollowCharacter>().StartFollowing(spawnPosition);
		}else{
			notification.transform.position = new Vector3(spawnPosition.position.x, spawnPosition.position.y + 2.5f, spawnPosition.position.z );
		}

		if(notification.GetComponent<Text>() != null){
			notification.GetComponent<Text>().text = textMSG;
			notification.GetComponent<Text>().color = textColor;
		}

		// Each notification is removed after howLongItIsDisplayed seconds, 0.5 by default.
		Destroy(notification, howLongItIsDisplayed);
	}
}
