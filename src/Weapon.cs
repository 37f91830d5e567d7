/// <summary>
/// Three weapons, numbered MP5 (0), AK47 (1) and Sniper (2).
/// </summary>
public enum Weapon
{
	MP5,
	AK47,
	Sniper
}
