/*
 * Randomizes a spawned splat once at Start: sprite variant, uniform scale and rotation about the z
 * axis.
 */
using UnityEngine;

public class PaintballSplatScript : MonoBehaviour {

	public float minScale = 0.2f;
	public float maxScale = 0.8f;
	
	public string imageName = "PaintballSplash";
	public int imageCount = 4;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes the upper bound, so with imageCount 4 the name gets a
		// suffix from 0 to 3.
		gameObject.GetComponent<tk2dSprite>().spriteId = gameObject.GetComponent<tk2dSprite>().GetSpriteIdByName(imageName+Random.Range(0,imageCount));
		float randomScale = Random.Range(minScale, maxScale);
		transform.localScale = new Vector3(randomScale, randomScale, randomScale);
		
		float randomRotate = Random.value*360;
		transform.Rotate(Vector3.forward, randomRotate);
	}
}
