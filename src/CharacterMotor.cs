using UnityEngine;

/// <summary>
/// Walks the hero through its CharacterController along the "Horizontal" and "Vertical" axes,
/// turning it to face the move. Input is ignored while it is immobilized, attacking, dead, stunned
/// or the game is over.
/// </summary>
public class CharacterMotor : MonoBehaviour
{
    public float DefaultCharacterWalkingSpeed = 5f;
    [HideInInspector]
    public float CharacterWalkingSpeed;
    [HideInInspector]
    public float currentSpeed;
    [HideInInspector]
    public bool isAttacking;
    [HideInInspector]
    public bool immobolizePlayer;

    CharacterController controller;
    CharacterSystem character;

    void Awake()
    {
        // BuffManager halves this and restores it from the default.
        CharacterWalkingSpeed = DefaultCharacterWalkingSpeed;
    }

    void Start()
    {
        controller = GetComponent<CharacterController>();
        character = GetComponent<CharacterSystem>();
    }

    void Update()
    {
        if (immobolizePlayer || isAttacking || character.IsDead || character.Stunned || GameSettings._GameOver)
        {
            Stop();
            return;
        }

        // Diagonals are clamped so they are no faster than a straight move.
        Vector3 move = Vector3.ClampMagnitude(new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical")), 1f);
        currentSpeed = move.magnitude * CharacterWalkingSpeed;
        character.animator.SetFloat("Speed", currentSpeed);
        if (currentSpeed > 0f)
        {
            transform.rotation = Quaternion.LookRotation(move);
            controller.Move(move * CharacterWalkingSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// One frame's step along the facing: direction 1 is forward, -1 backward.
    /// </summary>
    public void MoveWhileAttacking(int direction, float speed)
    {
        controller.Move(transform.forward * direction * speed * Time.deltaTime);
    }

    public void Stop()
    {
        currentSpeed = 0f;
        character.animator.SetFloat("Speed", 0f);
    }
}
