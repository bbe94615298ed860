/*
 * Gold pickup trigger: when an object with PlayerManager enters, it shows a yellow gold
 * notification, adds Gold to that object's InventorySystem, plays the optional sound and destroys
 * its own parent object.
 */
using UnityEngine;

public class GoldPickup : MonoBehaviour
{
    public int Gold;
    public AudioClip SoundPickup;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<PlayerManager>())
        {
            NotificationManager.instance.AddNotification(NotificationManager.NotificationType.AddGold, Gold + " Gold!", other.gameObject.transform, Color.yellow, 3);
            other.gameObject.GetComponent<InventorySystem>().AddGold(Gold);
            if (SoundPickup)
            {
                AudioSource.PlayClipAtPoint(SoundPickup, transform.position);
            }
            Destroy(gameObject.transform.parent.gameObject);
        }
    }
}
