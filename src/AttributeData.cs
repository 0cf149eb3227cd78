/// <summary>
/// One attribute (element, race attack or race defence) of a unit: its table id, the points
/// gathered for it and the damage rate and grade label those points give. Type 0 is an element,
/// 1 a race attack and 2 a race defence, as GetAttributelistType reads it.
/// </summary>
public class AttributeData
{
    public int ID;              // 속성 ID (TableDataAttribute)
    public float Point;         // 누적 포인트
    public float Rate;          // 데미지 비율 (1 = 100%)
    public int Type;            // 0 속성, 1 종족 공격, 2 종족 방어
    public string Grade;        // 등급 표시 문자열
    public string StatusName;   // 표시 이름
    public int AdvantageID;     // 상성 우위 ID
    public int WeaknessID;      // 상성 약점 ID

    public AttributeData()
    {
        Grade = string.Empty;
        StatusName = string.Empty;
    }

    public AttributeData(AttributeData _data)
    {
        ID = _data.ID;
        Point = _data.Point;
        Rate = _data.Rate;
        Type = _data.Type;
        Grade = _data.Grade;
        StatusName = _data.StatusName;
        AdvantageID = _data.AdvantageID;
        WeaknessID = _data.WeaknessID;
    }
}
