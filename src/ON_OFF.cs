/// <summary>
/// Sale switch of a shop product (m_nOnOff): 0 on sale, 1 off.
/// </summary>
public enum ON_OFF : ushort
{
    ON = 0,
    OFF = 1,
}
