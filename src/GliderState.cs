/// <summary>
/// Three glider phases: Waiting, Flying and Crashing, numbered 0 to 2.
/// </summary>
public enum GliderState
{
	Waiting,
	Flying,
	Crashing
}
