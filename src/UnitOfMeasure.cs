/// <summary>
/// Two measurement systems, Metric as zero and Imperial as one.
/// </summary>
public enum UnitOfMeasure
{
	Metric,
	Imperial
}
