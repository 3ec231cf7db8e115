/// <summary>
/// A chameleon's two states: Transparent is 0 and the default, Visible is 1.
/// </summary>
public enum ChameleonState
{
	Transparent,
	Visible
}
