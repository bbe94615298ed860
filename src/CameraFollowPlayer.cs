/*
 * Each frame, places this object 7 units above and 5.5 along z from Player.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
    public GameObject Player;

    void Update()
    {
        transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y + 7f, Player.transform.position.z + 5.5f);
    }
}
