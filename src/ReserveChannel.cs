/// <summary>
/// Carries a single channel count for a reservation.
/// </summary>
public class ReserveChannel
{
    public int channel_count;
}
