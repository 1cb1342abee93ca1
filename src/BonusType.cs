/// <summary>
/// Bonus kinds for shop items and prefabs; None is the default.
/// </summary>
public enum BonusType
{
	None,
	Coin,
	Speed,
	Snow,
	Gift,
	Magnet,
	Arrows,
	Fist,
	Snail,
	BananaTime,
	Gamble,
	Money,
	PlusOne,
	EndBag
}
