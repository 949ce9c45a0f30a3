using UnityEngine;
using System.Collections;

// The script of the "SoundObject" object, which plays the game's sounds.
public class BGsound : MonoBehaviour {

	public AudioSource ButtonSound;

	public void BTEffect()
	{
		ButtonSound.Play();
	}
}
