/*
 * Hero version of CharacterDie that adds nothing to the base class.
 */
using UnityEngine;

public class HeroDie : CharacterDie {

}
