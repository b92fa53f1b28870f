/*
 * Attaches an empty behaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class BallScript : MonoBehaviour 
{
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
