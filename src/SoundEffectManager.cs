/*
 * Plays sounds[id] as a one-shot on this object's AudioSource, so clips overlap. Start must run
 * before PlaySoundEffect.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour {

    public enum WhichSound { normalClick }

    public AudioClip[] sounds;

    private AudioSource curSound;

    // Use this for initialization
    void Start () {
        curSound = GetComponent<AudioSource>();
	}
	
	public void PlaySoundEffect(int id)
    {
        curSound.PlayOneShot(sounds[id]);
    }
}
