/// <summary>
/// A default LikeState is Unset, value 0; Yes and No follow it.
/// </summary>
public enum LikeState
{
	Unset,
	Yes,
	No
}
