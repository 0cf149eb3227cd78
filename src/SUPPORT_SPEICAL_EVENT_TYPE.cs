/// <summary>
/// Kind of a special event buff (TableDataWorldBuffSpecial.buffType): the numbers of
/// SupportManager.SpecialEventBuffType; LIMIT_PURCHASE 2 is the purchase limit event.
/// </summary>
public enum SUPPORT_SPEICAL_EVENT_TYPE
{
    LIMIT_PURCHASE = 2,
}
