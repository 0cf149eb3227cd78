/// <summary>
/// Login request that carries only a user id string.
/// </summary>
public class LoginRequest
{
    public string userId;
}
