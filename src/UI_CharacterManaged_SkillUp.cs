/*
 * Skill-up sub panel that uses the base class's status and level-cap storage unchanged.
 */
using UnityEngine;

public class UI_CharacterManaged_SkillUp : UI_CharacterManaged_Abstract {

}
