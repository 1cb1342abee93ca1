/// <summary>
/// Four bonus states; Falling is zero, so it is the default.
/// </summary>
public enum BonusStates
{
	Falling,
	OnGround,
	ToScore,
	OnBonus
}
