/*
 * Plays the music of the day's mood: ChangeMusic(0) to ChangeMusic(4) puts one of the five clips
 * on the AudioSource of this object and plays it.
 */
using UnityEngine;

public class MusicSwitchLogic : MonoBehaviour {

	public AudioClip[] musics = new AudioClip[5];

	public void ChangeMusic(int id)
	{
		AudioSource music = GetComponent<AudioSource>();
		music.clip = musics[id];
		music.Play();
	}
}
