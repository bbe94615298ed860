using UnityEngine;

/// <summary>
/// Marks the hero and publishes it: _Player is the hero's GameObject and _CenterParticlePlayer the
/// child at its centre where pickup particles are parented. Set in Awake, so other scripts can read
/// them in their Start.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static GameObject _Player;
    public static GameObject _CenterParticlePlayer;

    public GameObject CenterParticlePosition;

    void Awake()
    {
        _Player = gameObject;
        _CenterParticlePlayer = CenterParticlePosition;
    }
}
