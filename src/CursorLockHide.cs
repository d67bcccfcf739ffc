/*
 * Hides the cursor once at start and re-locks it every frame.
 */
using UnityEngine;

public class CursorLockHide : MonoBehaviour 
{
	void Start ()
	{
		Cursor.visible = false;
	}

	void Update ()
	{
				Cursor.lockState = CursorLockMode.Locked;
	}
}
