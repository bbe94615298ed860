/*
 * Turns button input into player actions. Start finds the object tagged SkillHolder, takes the
 * Skill from its first three children, binds each to this chooser and copies their icons onto
 * Buttons. Update and the public Run methods forward presses to the standard attack or a skill,
 * and canUseSkill is the gate all of them share.
 */
using UnityEngine;

public class SkillChooser : MonoBehaviour
{
    /// <summary>
    /// Must hold at least three entries, indexed in the same order as the skill holder's children.
    /// </summary>
    public GameObject[] Buttons;

    PlayerCharacterUI playerObjUI;

    [HideInInspector]
    public GameObject skillholder;
    Skill[] Skills = new Skill[3];

    /// <summary>
    /// Cleared by Skill.StartSkill and restored by Skill's cooldown coroutine.
    /// </summary>
    public bool canUseSkill = true;

    private static SkillChooser _instance;

    public static SkillChooser instance
    {
        get
        {
            // Unity's null check also treats a destroyed chooser as missing, so one from an
            // earlier scene is looked up again.
            if (_instance)
                return _instance;
            else
            {
                _instance = GameObject.FindObjectOfType<SkillChooser>();
                return _instance;
            }
        }

        set
        {
            _instance = value;
        }
    }

    void Start()

    {

        skillholder = GameObject.FindWithTag("SkillHolder").gameObject;
        _instance = this;

        // Layer collision settings are global, so this re-enables the layer 10 and 8 pair that a
        // dash may have left switched off.
        Physics.IgnoreLayerCollision(10, 8, false);
        playerObjUI = PlayerManager._Player.GetComponent<PlayerCharacterUI>();
        UpdateSkillIcons();
    }

    /// <summary>
    /// Can be called again after the holder's children change; it needs three children, each with a
    /// Skill.
    /// </summary>
    public void UpdateSkillIcons()
    {
        for (int i = 0; i < 3; i++)
        {
            Skills[i] = skillholder.transform.GetChild(i).GetComponent<Skill>();
            Skills[i].SetUpSkill(this);

            if (Buttons[i].GetComponent<UnityEngine.UI.Image>() != null)
            {
                Buttons[i].GetComponent<UnityEngine.UI.Image>().sprite = Skills[i].skillIcon;
            }
        }
    }

    void Update()
    {
        // All four buttons are checked each frame, but the first skill that starts clears
        // canUseSkill, so later presses in that frame are ignored.
        if (Input.GetButtonDown("Attack"))
        {
            StandardAttack();
        }
        if (Input.GetButtonDown("SpecialAttack1"))
        {
            RunSkill_1();
        }

        if (Input.GetButtonDown("SpecialAttack2"))
        {
            RunSkill_2();
        }

        if (Input.GetButtonDown("SpecialAttack3"))
        {
            RunSkill_3();
        }
    }

    public void StandardAttack()
    {
        if (canUseSkill)
        {
            playerObjUI.PlayerAttack1ButtonPress();
        }
    }

    /// <summary>
    /// Public so that UI buttons can call it; the canUseSkill check repeats the one inside
    /// StartSkill.
    /// </summary>
    public void RunSkill_1()
    {
        if (canUseSkill)
        {
            Skills[0].StartSkill();
        }
    }

    public void RunSkill_2()
    {
        if (canUseSkill)
        {
            Skills[1].StartSkill();
        }
    }

    public void RunSkill_3()
    {
        if (canUseSkill)
        {
            Skills[2].StartSkill();
        }
    }
}
