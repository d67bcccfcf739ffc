/*
 * Each frame moves this object to a point offset units ahead along the camera's flattened forward
 * direction, keeping its own height.
 */
using UnityEngine;

public class RainSplashPositioner : MonoBehaviour 
{
    public Transform cam;
    public float offset;

	void Start () 
    {
	    
	}
	
	void Update () 
    {
        Vector2 transCam = new Vector2(cam.forward.x, cam.forward.z).normalized * offset;

        Vector3 camPos = cam.position + new Vector3(transCam.x, 0, transCam.y);

        transform.position = new Vector3(camPos.x, transform.position.y, camPos.z);
	}
}
