/*
 * Moves the assigned player along negative x at speed units per second while this object is
 * pressed or hovered or the right arrow is held, and otherwise zeroes its velocity.
 */
using UnityEngine;

public class touch_move_right : MonoBehaviour {

public GameObject player;
public int speed = 5;

/// <summary>
/// Static, so every instance of this component shares one flag.
/// </summary>
static public bool right;

// Update is called once per frame
void Update ()
{
    	if(right&&GameObject.Find("Player")) 
	player.transform.Translate(new Vector3(-1,0,0) * Time.deltaTime * speed);
	if ( Input.GetKey("right") &&GameObject.Find("Player")) 
	player.transform.Translate(new Vector3(-1,0,0) * Time.deltaTime * speed);
	
// Velocity is left alone on frames where a left or right key is released.
if(!Input.GetKeyUp("left")&&!Input.GetKeyUp("right")&&!right&&GameObject.Find("Player"))
	player.rigidbody.velocity = Vector3.zero;
}
void OnMouseDown()
{
	right = true;
}
void OnMouseEnter()
{
	right = true;
}
void OnMouseUp()
{
	right = false;
	if(GameObject.Find("Player")) 
	player.transform.Translate(new Vector3(0,0,0) * Time.deltaTime * speed );
}

void OnMouseExit()
{
right = false;
if(GameObject.Find("Player")) 
player.transform.Translate(new Vector3(0,0,0) * Time.deltaTime * speed );
}
}
