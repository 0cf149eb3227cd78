/// <summary>
/// Login request whose constructor tags it with the LOGIN command; callers fill in the account,
/// invite, push token, device, market and locale values it carries.
/// </summary>
public class REQ_LOGIN : REQ_BASE
{
    public REQ_LOGIN()
    {
        // cmd is set here, so every new instance carries the LOGIN command without callers setting
        // it.
        cmd = WebCmd.LOGIN;
    }

	public string ProfileImageURL;
    public int AccountType { get; set; }
    public int InviteType { get; set; }
    public string InviteInfo { get; set; }
    public int PushTokenOS { get; set; }
    public string PushToken { get; set; }
    public long PhoneIDX { get; set; }
    public int OSType { get; set; }
    public int Market { get; set; }
    public string Contry { get; set; }
    public string Language { get; set; }
    public string Timezone { get; set; }

	public string gameVer;
	public string os;
	public string osVer;
	public string deviceToken;

	public string AuthProvider;
}
