using UnityEngine;
using System.Collections;

public class MusicPlayer : MonoBehaviour {

	private AudioSource Music;

	//Volume the music comes back to after being lowered
	private float MusicVolume = 1f;

	private float LoweredVolumeMultiplier = 0.3f;
	private float SecondsLowered = 2f;

	private static MusicPlayer instance;

	/// <summary>
	/// Same survival rule as AudioController: the first instance persists, so the music plays on
	/// across rounds, and later copies destroy themselves.
	/// </summary>
	void Awake () {

		if (instance != null && instance != this) {

			Destroy (this.gameObject);

			return;
		}

		else {

			instance = this;

			DontDestroyOnLoad (this.gameObject);
		}

		Music = GetComponent<AudioSource> ();
	}

	void Start () {

		Music.Play ();
	}

	public void SetMusicVolume (float newVolume) {

		MusicVolume = newVolume;

		Music.volume = newVolume;
	}

	public void LowerVolumeForWhile () {

		StartCoroutine (LowerVolumeTimer ());
	}

	/// <summary>
	/// Counts real time, because the end of a level runs in slow motion.
	/// </summary>
	IEnumerator LowerVolumeTimer () {

		Music.volume = MusicVolume * LoweredVolumeMultiplier;

		float StartTime = Time.realtimeSinceStartup;

		while (Time.realtimeSinceStartup < StartTime + SecondsLowered) {

			yield return null;
		}

		Music.volume = MusicVolume;
	}
}
