/// <summary>
/// Any (0) is unassigned.
/// </summary>
public enum Team
{
	Any,
	Red,
	Blue
}
