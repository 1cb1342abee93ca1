/// <summary>
/// Music or Sound; Scenes names the toggle sprites from these values.
/// </summary>
public enum SoundType
{
	Music,
	Sound
}
