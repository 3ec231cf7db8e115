/// <summary>
/// Unset is the default value 0; Yes, No and Never follow it.
/// </summary>
public enum ReviewState
{
	Unset,
	Yes,
	No,
	Never
}
