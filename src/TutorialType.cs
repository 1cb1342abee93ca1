/// <summary>
/// Tutorial kinds, in the same order as the windows Scenes builds.
/// </summary>
public enum TutorialType
{
	Accelerometr,
	Sliding,
	Shop,
	NextPage,
	RemoveBonus
}
