/*
 * Spins its object every frame, scaled by Time.timeScale so it stops while the game is paused.
 * Start chooses the axis by object name.
 */
using UnityEngine;

public class autorotate : MonoBehaviour
{
public int rotatespeed;
	bool spinsAboutLeft;
	bool spinsAboutRight;

	// Use this for initialization
	void Start ()
	{
		if(this.gameObject.name=="Cone_3")
		{
			spinsAboutLeft=true;
		}
		if(this.gameObject.name=="Wheel01")
		{
			spinsAboutRight=true;
		}
	}

	// Update is called once per frame
	void Update ()
	{if(spinsAboutLeft==true)
		{
			// rotatespeed/2 is integer division, so a speed of 5 turns 2 degrees per frame.
			transform.Rotate(Vector3.left*(rotatespeed/2)*Time.timeScale);
		}
		else if(spinsAboutRight==true)
		{
			transform.Rotate(Vector3.right*(rotatespeed/2)*Time.timeScale);
		}
		else
		{
			transform.Rotate(Vector3.up*(rotatespeed/2)*Time.timeScale);
		}

	}
}
