/// <summary>
/// Three graphics quality levels, numbered Low (0), Medium (1) and High (2).
/// </summary>
public enum GraphicsQuality
{
	Low,
	Medium,
	High
}
