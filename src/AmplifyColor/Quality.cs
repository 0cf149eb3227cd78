/*
 * Two quality levels to choose between: Mobile and Standard.
 */
namespace AmplifyColor
{
	public enum Quality
	{
		Mobile,
		Standard,
	}
}
