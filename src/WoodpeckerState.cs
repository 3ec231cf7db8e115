/// <summary>
/// Normal is 0 and the default; Shocked is 1.
/// </summary>
public enum WoodpeckerState
{
	Normal,
	Shocked
}
