/// <summary>
/// Reservation reply holding a result code and a text message.
/// </summary>
public class ReserveAck
{
    public ResultCode result;
    public string msg;
}
