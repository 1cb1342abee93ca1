/// <summary>
/// Gamble steps in declared order; None is the zero default.
/// </summary>
public enum GambleState
{
	None,
	Start,
	Selecting,
	Result,
	End
}
