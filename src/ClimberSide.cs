/// <summary>
/// Climber position: Left is 0 and the default, then Right, then Switching.
/// </summary>
public enum ClimberSide
{
	Left,
	Right,
	Switching
}
