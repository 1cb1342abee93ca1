/*
 * Counts down from MaxTimer, enables the audio source once 1.6 seconds remain, and loads scene
 * index 1 when the time runs out.
 */
using UnityEngine;

public class LogoControl : MonoBehaviour 
{
    public AudioSource source;
    private float timer;
    public float MaxTimer = 2.2f;

	void Start () 
	{
        timer = MaxTimer;
	}

	
	void Update () 
	{
        timer -= Time.deltaTime;

        if (timer <= 1.6f)
        {
            source.enabled = true;
        }

        if (timer <= 0)
        {
            Application.LoadLevel(1);
        }

	}
}
