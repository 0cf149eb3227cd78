/// <summary>
/// Holds a blocked user's nickname and character type; the parameterless constructor leaves both at
/// their defaults.
/// </summary>
public class ChatBlockUserData
{
    public string user_nick;
    public int character_type;

    public ChatBlockUserData()
    {

    }
    public ChatBlockUserData(string _nick, int _character_type)
    {
        user_nick = _nick;
        character_type = _character_type;
    }
}
