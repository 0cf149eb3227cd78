/// <summary>
/// Four job codes with explicit large values; converting to and from int keeps these exact numbers,
/// not the member order.
/// </summary>
public enum JobType
{
	warrior = 10101001,
	Macho = 10102001,
	archer = 10103001,
	sorcerer = 10104001
}
