/*
 * Holds an IconInfo together with a Transform; the constructor leaves tran_ui null.
 */
using UnityEngine;

public class IconUnit
{
    //图标信息
    public IconInfo iconInfo;
    
    public Transform rectTran;

    public Transform tran_ui;

    public IconUnit(IconInfo _iconInfo, Transform _rectTran)
    {
        iconInfo = _iconInfo;
        rectTran = _rectTran;
        tran_ui = null;
    }
}
