using UnityEngine;

/// <summary>
/// Plays the scene's sources by name; music follows GameManager.MusicOn and the rest SoundOn.
/// </summary>
public class SoundsManager : MonoBehaviour
{
	private static SoundsManager instance;

	public AudioSource[] sources;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Play("background");
	}

	void Update()
	{
		// The music toggle silences the track that is playing, and brings it back.
		foreach(var source in sources)
		{
			if(IsMusic(source.name)) source.mute = !GameManager.MusicOn;
		}
	}

	static bool IsMusic(string name)
	{
		return name == "background" || name == "end";
	}

	public static void Play(string name)
	{
		if(!IsMusic(name) && !GameManager.SoundOn) return;

		foreach(var source in instance.sources)
		{
			if(source.name == name)
			{
				source.mute = IsMusic(name) && !GameManager.MusicOn;
				source.Play();
			}
		}
	}

	public static void StopAll()
	{
		foreach(var source in instance.sources)
		{
			source.Stop();
		}
	}
}
