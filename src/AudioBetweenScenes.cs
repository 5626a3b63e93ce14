/*
 * Plays a random, slightly pitch-varied voice line at game start and at game end from one object
 * that survives scene loads. The first instance keeps itself with DontDestroyOnLoad, and later
 * copies destroy their whole GameObject. Each play method avoids repeating the line it chose last.
 */
using UnityEngine;

public class AudioBetweenScenes : MonoBehaviour {

	private int LatestStartVoiceNumber;
	private int LatestEndVoiceNumber;

	private float PitchRandomMin = 0.95f;
	private float PitchRandomMax = 1.05f;

	private AudioSource[] AudioSources;

	private AudioSource StartingVoice1 = new AudioSource();
	private AudioSource StartingVoice2 = new AudioSource();
	private AudioSource EndingVoice1 = new AudioSource();
	private AudioSource EndingVoice2 = new AudioSource();
	private AudioSource EndingVoice3 = new AudioSource();
	private AudioSource EndingVoice4 = new AudioSource();
	private AudioSource ComputerAmbience = new AudioSource();


	public static AudioBetweenScenes ABS = null;

	private static AudioBetweenScenes instance;
	
	public static AudioBetweenScenes Instance {
		get {
			return instance;
		}
	}


	void Awake () {

		// A duplicate returns here, so it never reaches ABS or the AudioSource lookup.
		if (instance != null && instance != this) {

			Destroy (this.gameObject);

			return;
		}
		
		else {

			instance = this;

			DontDestroyOnLoad (this.gameObject);
		}


		if (ABS != null)
			Destroy(ABS);
		else
			ABS = this;

		// Needs at least seven AudioSource components on this object, and their inspector order
		// decides which clip each field gets; fewer throw IndexOutOfRangeException.
		AudioSources = GetComponents <AudioSource> ();

		StartingVoice1 = AudioSources[0];
		StartingVoice2 = AudioSources[1];
		EndingVoice1 = AudioSources[2];
		EndingVoice2 = AudioSources[3];
		EndingVoice3 = AudioSources[4];
		EndingVoice4 = AudioSources[5];
		ComputerAmbience = AudioSources[6];
	}




	public void PlayGameStartingVoice () {
		
		int rndVoice = Random.Range(0,2);
		
		// Int Random.Range excludes its maximum, so this yields 0 or 1, and rerolling until it
		// differs makes the two start voices strictly alternate; LatestStartVoiceNumber starts at
		// 0, so the first call plays StartingVoice2.
		while (rndVoice == LatestStartVoiceNumber) {
			
			rndVoice = Random.Range(0,2);
		}
		
		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		if (rndVoice == 1) {
			
			StartingVoice2.Stop ();
			
			StartingVoice2.pitch = newPitch;
			
			StartingVoice2.Play ();
		}
		
		else {
			
			StartingVoice1.Stop ();
			
			StartingVoice1.pitch = newPitch;
			
			StartingVoice1.Play ();
		}
		
		
		LatestStartVoiceNumber = rndVoice;
	}



	public void PlayGameEndngVoice () {
		
		int rndVoice = Random.Range(0,4);
		
		while (rndVoice == LatestEndVoiceNumber) {
			
			rndVoice = Random.Range(0,4);
		}
		
		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		// Draws 0 to 3 with no repeat; 1, 2 and 3 play EndingVoice1, 3 and 4, and 0 plays
		// EndingVoice2, which the first call never picks.
		if (rndVoice == 1) {
			
			EndingVoice1.Stop ();
			
			EndingVoice1.pitch = newPitch;
			
			EndingVoice1.Play ();
		}

		else if (rndVoice == 2) {
			
			EndingVoice3.Stop ();
			
			EndingVoice3.pitch = newPitch;
			
			EndingVoice3.Play ();
		}

		else if (rndVoice == 3) {
			
			EndingVoice4.Stop ();
			
			EndingVoice4.pitch = newPitch;
			
			EndingVoice4.Play ();
		}
		
		else {
			
			EndingVoice2.Stop ();
			
			EndingVoice2.pitch = newPitch;
			
			EndingVoice2.Play ();
		}
		
		
		LatestEndVoiceNumber = rndVoice;
	}



}
