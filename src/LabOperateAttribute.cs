/*
 * Defines two attribute classes that carry display metadata for operations. LabOperateAttribute
 * holds a label, a sort order, the name of a property it depends on, and a flag for showing the
 * operation greyed out. LabOperateToggleAttribute replaces the single label with one label for the
 * true state and one for the false state.
 */
using System;

public class LabOperateAttribute : Attribute
{
    private string _displayName;//展示的名称

    public string DisplayName
    {
        get { return _displayName; }
        set { _displayName = value; }
    }

    /// <summary>
    /// When a usage does not set DisplayOrder, it stays at 100, the same default the toggle
    /// attribute uses.
    /// </summary>
    private uint _displayOrder = 100;

    public uint DisplayOrder
    {
        get { return _displayOrder; }
        set { _displayOrder = value; }
    }
    /// <summary>
    /// Starts as an empty string rather than null, so an unset dependency reads as "".
    /// </summary>
    private string _dependOnProrperty = "";
    /// <summary>
    /// 从属的属性，不为空时表示，当从属设置为FALSE时将会将此操作设置为不可操作
    /// </summary>
    public string DependOnProrperty
    {
        get { return _dependOnProrperty; }
        set { _dependOnProrperty = value; }
    }
    /// <summary>
    /// 当从属项为FALSE时将会将此操作是否会显示为灰色，当前只有按钮显示灰色其他设置无效。也就是说上级操作不能为BOOL型的操作
    /// </summary>
    public bool IsGreyWhenDisable
    {
        get;
        set;
    }
}
/// <summary>
/// Toggle variant, which shows TrueLabelName or FalseLabelName instead of one DisplayName.
/// </summary>
public class LabOperateToggleAttribute : Attribute
{
    private uint _displayOrder = 100;
    private string _trueLabelName;//展示的名称
    
    public string TrueLabelName
    {
        get { return _trueLabelName; }
        set { _trueLabelName = value; }
    }

    private string _falseLabelName;//展示的名称

    public string FalseLabelName
    {
        get { return _falseLabelName; }
        set { _falseLabelName = value; }
    }

    public uint DisplayOrder
    {
        get { return _displayOrder; }
        set { _displayOrder = value; }
    }
}
