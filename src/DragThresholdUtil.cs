/*
 * At startup, scales the EventSystem drag threshold up with screen density, and never lowers it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragThresholdUtil : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    var pixelDist = EventSystem.current.pixelDragThreshold;
	    // Scales by dpi/160, so 10 px at 320 dpi becomes 20; Max keeps the original value when dpi
	    // is 0 or below 160.
	    EventSystem.current.pixelDragThreshold = Mathf.Max(pixelDist, (int)(pixelDist * Screen.dpi / 160f));	
    }
}
