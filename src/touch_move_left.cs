/*
 * Moves the player along its local positive x axis while this object is pressed or hovered or the
 * "left" key is held, and otherwise clears its rigidbody velocity.
 */
using UnityEngine;

[System.Serializable]
public class touch_move_left: MonoBehaviour
{
    public GameObject player;
    public int speed = 5;
    [System.NonSerialized]
    public static bool left;

    public virtual void  Update()
    {
        if(left && GameObject.Find("Player") != null)
        {
            player.transform.Translate (new Vector3(1,0,0) * Time.deltaTime * speed);
        }
        if(Input.GetKey ("left") && GameObject.Find("Player") != null)
        {
            player.transform.Translate (new Vector3(1,0,0) * Time.deltaTime * speed);
        }
        // GetKeyUp is true only on the frame a key is released, so velocity is kept for that one
        // frame and zeroed on every other frame without the flag.
        if(!Input.GetKeyUp ("left") && !Input.GetKeyUp ("right") && !left && GameObject.Find("Player") != null)
        {
            player.rigidbody.velocity = Vector3.zero;
        }
    }

    public virtual void  OnMouseDown()
    {
        left = true;
    }

    public virtual void  OnMouseEnter()
    {
        left = true;
    }
	
    public virtual void OnMouseUp()
    {
        left = false;
        if(GameObject.Find("Player") != null)
        {
            player.transform.Translate (new Vector3(0,0,0)* Time.deltaTime * speed);
        }
    }
	
    public virtual void OnMouseExit()
    {
        left = false;
        if(GameObject.Find("Player") != null)
        {
            player.transform.Translate (new Vector3(0,0,0) * Time.deltaTime * speed);
        }
    }
}
