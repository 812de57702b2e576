/*
 * Plays or stops two audio sources that are set from outside: the siren and the button sound.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

	public AudioSource sironSound;
	public AudioSource buttonSound;

	public void SironSoundPlay()
	{
		sironSound.Play();
	}

	public void SironSoundStop()
	{
		sironSound.Stop();
	}

	public void BTEffect()
	{
		buttonSound.Play();
	}
}
