/// <summary>
/// Two stores, numbered Google (0) and Amazon (1).
/// </summary>
public enum Store
{
	Google,
	Amazon
}
