/// <summary>
/// Day, Dusk and Night are numbered 0 to 2, so Day is the default.
/// </summary>
public enum SkyState
{
	Day,
	Dusk,
	Night
}
