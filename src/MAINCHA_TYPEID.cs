/// <summary>
/// Main character type ids (nCharType): the E_CHARACTER ids, matched to the face sprites the same
/// way UI_Pvp does (face_01 10101001, face_02 10103001, face_03 10102001, face_04 10104001).
/// </summary>
public enum MAINCHA_TYPEID
{
    HUMAN_A_MAIN = (int)E_CHARACTER.LONG_SWARD,
    ENEMYCIA_A_MAIN = (int)E_CHARACTER.BOW,
    ENEMYCIA_B_MAIN = (int)E_CHARACTER.Macho,
    ENEMYCIA_C_MAIN = (int)E_CHARACTER.SORCERER,
}
