/// <summary>
/// Friendly is 0 and the default; Angry is 1.
/// </summary>
public enum SquirrelState
{
	Friendly,
	Angry
}
