/// <summary>
/// Job slots JOB1 to JOB4; MAX (5) counts NONE plus the four jobs.
/// </summary>
public enum PARTY_REQUEST_CLASS
{
	NONE = 0,
	JOB1 = 1,
	JOB2 = 2,
	JOB3 = 3,
	JOB4 = 4,
	MAX = 5
}
