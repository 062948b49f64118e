/// <summary>
/// A default value has a null Title and NumberSettingType 0.
/// </summary>
public struct ElementProperty
{
	public string Title;
	public int NumberSettingType;//0无  1比例
}
