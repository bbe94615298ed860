/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using DG.Tweening;

public class MenuManager : MonoBehaviour {
}
