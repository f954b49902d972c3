/*
 * Destroys its own object two seconds after starting, for short-lived effects.
 */
using UnityEngine;

public class HitEffectControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke("DestoryThis", 2f);

	}

    void DestoryThis()
    {
        Destroy(this.gameObject);
    }

}
