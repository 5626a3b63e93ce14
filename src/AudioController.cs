/*
 * Central sound-effect player that outlives scene loads: Awake keeps the first instance with
 * DontDestroyOnLoad and binds 21 AudioSource components by their order on the GameObject, and
 * other objects call the Play methods through AudioController.AC. Every Play method sets a random
 * pitch between 0.95 and 1.05 before playing. Collision, success and limb sounds pick one of four
 * sources at random; collision and success picks avoid repeating the previous one. Collision
 * voices are also rate-limited by a cooldown that Update counts, and SetSoundFXVolume gives every
 * bound source one volume.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	private float PitchRandomMin = 0.95f;
	private float PitchRandomMax = 1.05f;

	private float TimePassedBetweenCollisionVoices;
	/// <summary>
	/// Minimum seconds between two collision voices.
	/// </summary>
	private float TimeBetweenCollisionVoices = 0.2f;
	/// <summary>
	/// Opened by Update once the cooldown has elapsed and closed by PlayCollisionVoice after each
	/// play.
	/// </summary>
	private bool CollisionVoiceCanBePlayed = true;

	private int LatestSuccessVoiceNumber;
	private int LatestCollisionVoiceNumber;

	private AudioSource[] AudioSources;

	/// <summary>
	/// Each of these fields is reassigned in SetStartAudioVariables to a component found on this
	/// GameObject.
	/// </summary>
	private AudioSource PopALimb = new AudioSource();
	private AudioSource PopALimb2 = new AudioSource();
	private AudioSource PopALimb3 = new AudioSource();
	private AudioSource PopALimb4 = new AudioSource();
	private AudioSource ReadySound = new AudioSource();
	private AudioSource GoSound = new AudioSource();
	private AudioSource ApplauseSound = new AudioSource();
	private AudioSource VoiceOne = new AudioSource();
	private AudioSource VoiceTwo = new AudioSource();
	private AudioSource VoiceThree = new AudioSource();
	private AudioSource VoiceYay = new AudioSource();
	private AudioSource VoiceHooray = new AudioSource();
	private AudioSource VoiceGreat = new AudioSource();
	private AudioSource VoiceAwesome = new AudioSource();
	private AudioSource VoiceFailure = new AudioSource();
	private AudioSource HitThePostSound = new AudioSource();
	private AudioSource HitBouncerSound = new AudioSource();
	private AudioSource VoiceKennyCollision1 = new AudioSource();
	private AudioSource VoiceKennyCollision2 = new AudioSource();
	private AudioSource VoiceKennyCollision3 = new AudioSource();
	private AudioSource VoiceKennyCollision4 = new AudioSource();

	public static AudioController AC = null;

	private static AudioController instance;

	private CameraShake CamShakeScript;

	public static AudioController Instance {
		get {
			return instance;
		}
	}

	void Awake () {

		// A duplicate destroys its whole GameObject and returns before touching AC or the audio
		// sources, so the first instance keeps its bindings.
		if (instance != null && instance != this) {
			
			Destroy (this.gameObject);			

			return;
		}
		
		else {
			
			instance = this;
			
			DontDestroyOnLoad (this.gameObject);
		}

		if (AC != null)
			Destroy(AC);
		else
			AC = this;

		SetStartAudioVariables ();

	}





	void Update () {
	
		// Counting only runs while the flag is closed. The check comes before adding deltaTime, so
		// the flag opens one frame after the total reaches 0.2 s; at 60 fps, 12 frames of about
		// 0.0167 s make 0.2 s, so it opens around the 13th Update after a play.
		if (CollisionVoiceCanBePlayed == false) {

			if (TimeBetweenCollisionVoices <= TimePassedBetweenCollisionVoices) {

				CollisionVoiceCanBePlayed = true;
			}

			TimePassedBetweenCollisionVoices += Time.deltaTime;
		}
	}




	private void SetStartAudioVariables () {


		// Needs at least 21 AudioSource components on this GameObject, and their inspector order
		// fixes which field gets which clip; fewer throw IndexOutOfRangeException. The stored
		// array is also what SetSoundFXVolume walks, so that covers every AudioSource on the
		// object, including any beyond index 20.
		AudioSources = GetComponents <AudioSource> ();

		PopALimb = AudioSources[0];
		PopALimb2 = AudioSources[1];
		PopALimb3 = AudioSources[2];
		PopALimb4 = AudioSources[3];
		ReadySound = AudioSources[4];
		GoSound = AudioSources[5];
		ApplauseSound = AudioSources[6];
		VoiceOne = AudioSources[7];
		VoiceTwo = AudioSources[8];
		VoiceThree = AudioSources[9];
		VoiceYay = AudioSources[10];
		VoiceHooray = AudioSources[11];
		VoiceGreat = AudioSources[12];
		VoiceAwesome = AudioSources[13];
		VoiceFailure = AudioSources[14];
		HitThePostSound = AudioSources[15];
		HitBouncerSound = AudioSources[16];
		VoiceKennyCollision1 = AudioSources[17];
		VoiceKennyCollision2 = AudioSources[18];
		VoiceKennyCollision3 = AudioSources[19];
		VoiceKennyCollision4 = AudioSources[20];

	}


	public void PlayHitBouncerSound () {
		
		// A fresh pitch each call makes repeated hits sound slightly different.
		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		HitBouncerSound.pitch = newPitch;
		
		HitBouncerSound.Play ();
		
	}

	public void PlayApplauseSound () {
		
		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		ApplauseSound.pitch = newPitch;
		
		ApplauseSound.Play ();
		
	}
	public void PlayFailureVoice () {
		
		float rnd = Random.Range(0f,4f);

		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		if (rnd < 1) {
			
				VoiceFailure.Stop ();
				
				VoiceFailure.pitch = newPitch;
				
				VoiceFailure.Play ();
		}
		
		else if (rnd < 2) {
			
				VoiceFailure.Stop ();
				
				VoiceFailure.pitch = newPitch;
				
				VoiceFailure.Play ();
		}
		
		else if (rnd < 3) {
			
				VoiceFailure.Stop ();
				
				VoiceFailure.pitch = newPitch;
				
				VoiceFailure.Play ();
		}
		
		else {
			
				VoiceFailure.Stop ();
				
				VoiceFailure.pitch = newPitch;
				
				VoiceFailure.Play ();
		}

		

	}

	public void PlayCollisionVoice () {
		
		// While the flag is closed the call does nothing, so collisions within 0.2 s of the last
		// voice stay silent.
		if (CollisionVoiceCanBePlayed) {
			
			int rndVoice = Random.Range(0,4);
			
			// Ints 0 to 3, rerolled until they differ from the previous pick; 1 to 3 play
			// collision voices 1 to 3 and 0 plays voice 4. LatestCollisionVoiceNumber starts at 0,
			// so the first call never chooses voice 4.
			while (rndVoice == LatestCollisionVoiceNumber) {
				
				rndVoice = Random.Range(0,4);
			}
			
			float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
			
			if (rndVoice == 1) {
				
				VoiceKennyCollision1.Stop ();
				
				VoiceKennyCollision1.pitch = newPitch;
				
				VoiceKennyCollision1.Play ();
			}
			
			else if (rndVoice == 2) {
				
				VoiceKennyCollision2.Stop ();
				
				VoiceKennyCollision2.pitch = newPitch;
				
				VoiceKennyCollision2.Play ();
			}
			
			else if (rndVoice == 3) {
				
				VoiceKennyCollision3.Stop ();
				
				VoiceKennyCollision3.pitch = newPitch;
				
				VoiceKennyCollision3.Play ();
			}
			
			else {
				
				VoiceKennyCollision4.Stop ();
				
				VoiceKennyCollision4.pitch = newPitch;
				
				VoiceKennyCollision4.Play ();
			}
			
			
			LatestCollisionVoiceNumber = rndVoice;

			// Closes the flag until Update has counted TimeBetweenCollisionVoices again.
			CollisionVoiceCanBePlayed = false;
			TimePassedBetweenCollisionVoices = 0f;
			
		}
	}


	public void PlayHitThePostSound () {

		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		HitThePostSound.pitch = newPitch;
		
			HitThePostSound.Play ();
		
	}


	public void PlaySuccessVoice () {
		
		int rndVoice = Random.Range(0,4);
		
		// Same no-repeat draw as the collision voices: 1 Yay, 2 Hooray, 3 Great, 0 Awesome, so
		// Awesome cannot be the first success voice. There is no cooldown here.
		while (rndVoice == LatestSuccessVoiceNumber) {
			
			rndVoice = Random.Range(0,4);
		}

		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		if (rndVoice == 1) {
			
				VoiceYay.Stop ();
				
				VoiceYay.pitch = newPitch;
				
				VoiceYay.Play ();
		}
		
		else if (rndVoice == 2) {
			
				VoiceHooray.Stop ();
				
				VoiceHooray.pitch = newPitch;
				
				VoiceHooray.Play ();
		}
		
		else if (rndVoice == 3) {
			
				VoiceGreat.Stop ();
				
				VoiceGreat.pitch = newPitch;
				
				VoiceGreat.Play ();
		}
		
		else {
			
				VoiceAwesome.Stop ();
				
				VoiceAwesome.pitch = newPitch;
				
				VoiceAwesome.Play ();
		}
		
		
		LatestSuccessVoiceNumber = rndVoice;
	}



	public void PlayReadySound () {

		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		ReadySound.pitch = newPitch;
		
		// The new pitch is set first, so the restarted clip plays at it from its start.
		ReadySound.Stop ();
		
		ReadySound.Play ();
		
	}
	
	public void PlayGoSound () {

		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		GoSound.pitch = newPitch;
		
		GoSound.Stop ();

		GoSound.Play ();
		
	}

	public void PlayVoiceOne () {
		
		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		VoiceOne.pitch = newPitch;
		
		VoiceOne.Stop ();
		
		VoiceOne.Play ();

	}

	public void PlayVoiceTwo () {
		
		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		VoiceTwo.pitch = newPitch;
		
		VoiceTwo.Stop ();

		VoiceTwo.Play ();
		
	}

	public void PlayVoiceThree () {
		
		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);
		
		VoiceThree.pitch = newPitch;
		
		VoiceThree.Stop ();
		
		VoiceThree.Play ();
		
	}

	public void PlayPopALimbSound () {
		 
		// Float Random.Range includes both ends, so each quarter of 0 to 4 picks one limb sound
		// and an exact 4 falls to PopALimb4; repeats are allowed here.
		float rnd = Random.Range(0f,4f);
		
		float newPitch = Random.Range(PitchRandomMin, PitchRandomMax);


		if (rnd < 1 ) {

			PopALimb.Stop ();

			PopALimb.pitch = newPitch;
			
			PopALimb.Play ();
		}

		else if (rnd < 2) {

			PopALimb2.Stop ();

			PopALimb2.pitch = newPitch;
			
			PopALimb2.Play ();
		}

		else if (rnd < 3) {

			PopALimb3.Stop ();
			
			PopALimb3.pitch = newPitch;
			
			PopALimb3.Play ();
		}

		else {

			PopALimb4.Stop ();
			
			PopALimb4.pitch = newPitch;
			
			PopALimb4.Play ();
		}
	 
    }
	
	public void SetSoundFXVolume (float NewVol) {
        // AudioSources is filled in Awake, so a call on an instance whose Awake has not run
        // changes nothing.
        if (AudioSources != null) {
	        for (int i=0; i<AudioSources.Length; i++) {
		        // Voices and effects alike receive the same volume.
		        AudioSources[i].volume = NewVol;
	        } 
        }     
    }
		

}
