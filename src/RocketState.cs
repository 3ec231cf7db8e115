/// <summary>
/// Four rocket phases; Idle is 0 and so the default value.
/// </summary>
public enum RocketState
{
	Idle,
	Starting,
	Flying,
	Stopping
}
