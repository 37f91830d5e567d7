/// <summary>
/// Free-for-all is deathmatch: no teams, anyone may hit anyone.
/// </summary>
public enum GameType
{
	TDM,
	Deathmatch,
	FreeForAll = Deathmatch
}
