/*
 * Once StartFollowing is called, this object is moved every frame to the target transform's
 * position plus OffsetPosition, and the offset is jittered once on each call within RandomRange on
 * each axis.
 */
using UnityEngine;

public class NotificationFollowCharacter : MonoBehaviour {

    private Transform TransformToFollow;
    private bool isFollowing = false;

    public Vector3 OffsetPosition = Vector3.zero;

    public Vector3 RandomRange = Vector3.zero;

    public void StartFollowing(Transform transformToFollow)
    {
        TransformToFollow = transformToFollow;
        isFollowing = true;

        // Each axis is drawn within plus or minus RandomRange of the current offset; for example,
        // y 2 with range 0.5 gives 1.5 to 2.5. The result replaces OffsetPosition, so a second
        // call jitters around the first result.
        OffsetPosition = new Vector3(Random.Range(OffsetPosition.x - RandomRange.x, OffsetPosition.x + RandomRange.x), Random.Range(OffsetPosition.y - RandomRange.y, OffsetPosition.y + RandomRange.y), Random.Range(OffsetPosition.z - RandomRange.z, OffsetPosition.z + RandomRange.z));
    }

    // Update is called once per frame
    void Update()
    {
        if (isFollowing == true)
        {
            transform.position = new Vector3(TransformToFollow.position.x + OffsetPosition.x, TransformToFollow.position.y + OffsetPosition.y, TransformToFollow.position.z + OffsetPosition.z);
        }
    }
}
