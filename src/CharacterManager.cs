/*
 * Shows mood spirit as face frame spirit minus one, so mood 1 is frame 0.
 */
using UnityEngine;
using Anima2D;

public class CharacterManager : MonoBehaviour {

	public SpriteMeshAnimation faceSprite;

	public void ChangeCharFace (int spirit) { 
		faceSprite.frame = spirit - 1;
		print ("change face spirit to " + faceSprite.frame);
	}

}
