/*
 * On mouse release, stores the target level, starts the camera fade and plays audio.
 */
using UnityEngine;

public class ui_button_commands : MonoBehaviour {

public int LoadLevelNumber;

void OnMouseUp ()
{
	
	load_level_fade.levelToLoad = LoadLevelNumber;
	Camera.main.SendMessage("fadeOut");
	audio.Play();
}
}
