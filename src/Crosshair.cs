using UnityEngine;

//*A class that changes the scale of the player's crosshair object depending on the player's status.
public class Crosshair : MonoBehaviour {
	/// <summary>
	/// Write-only. The firing state persists across frames until a caller sets it back to false.
	/// </summary>
	public bool IsFiring { set { isFiring = value; } }

	public RectTransform dynamicPart;//*A transform reference of the dynamic part of the crosshair object.
	public RectTransform staticPart;//*A transform reference of the static part of the crosshair object.
	public Vector2 minSize = new Vector2(174.5f, 174.5f);//*A Vector2 member of the minimum size of the dynamic part of the crosshair object.
	public Vector2 maxSize = new Vector2(300f, 300f);//*A Vector2 member of the maximum size of the dynamic part of the crosshair object.
	public float spreadInr = 200f;//*A float member variable representing the extent to which the dynamic part of the crosshair object increases.
	public float spreadDecr = 100f;//*A float member variable that represents how much the dynamic part of the crosshair object is reduced.
	public Animator staticCrosshairAnimator;//*A reference variable to the animator of the static part of the crosshair object.

	private bool isFiring;//*A bool variable a member variable to check whether the player is shooting.
	/// <summary>
	/// Vector3.zero means "no target", so a real hit exactly at the world origin hides the marker.
	/// </summary>
	public Vector3 trackingWorldPoint;//*A Vector3 variable that refers to a point in the world.
	private RectTransform cachedTransform;//*A member variable representing the Transform of the object.
	private Camera mainCamera;//*A reference variable for the main camera.

	/// <summary>
	/// Camera.main is read once here. A camera swapped in later is not picked up.
	/// </summary>
	private void Start() {
		//*Bring the transform component of the object.
		cachedTransform = GetComponent<RectTransform>();
		//*Get the main camera of the scene.
		mainCamera = Camera.main;
	}

	/// <summary>
	/// The spread rates are in units per second because they are scaled by deltaTime. With 200 up
	/// and 100 down, growing from 174.5 to 300 takes about 0.63 s and shrinking back takes about
	/// 1.26 s. Clamp keeps the size inside minSize..maxSize. A size that starts outside that range
	/// snaps to it on the first frame.
	/// </summary>
	private void Update() {
		//*If the player is shooting, increase the size of the dynamic part according to the spreadInr value, otherwise decrease the size of the dynamic part according to the spreadDecr value.
		if (isFiring)
			dynamicPart.sizeDelta = new Vector2(Mathf.Clamp(dynamicPart.sizeDelta.x + spreadInr * Time.deltaTime, minSize.x, maxSize.x), Mathf.Clamp(dynamicPart.sizeDelta.y + spreadInr * Time.deltaTime, minSize.y, maxSize.y));
		else
			dynamicPart.sizeDelta = new Vector2(Mathf.Clamp(dynamicPart.sizeDelta.x - spreadDecr * Time.deltaTime, minSize.x, maxSize.x), Mathf.Clamp(dynamicPart.sizeDelta.y - spreadDecr * Time.deltaTime, minSize.y, maxSize.y));

		//*If there is a trackingWorldPoint (a ray has been shot and collided with something),
		if (trackingWorldPoint != Vector3.zero) {
			//*Bring the screen location according to the exit position or the collision position of the ray.
			Vector3 screenPoint = mainCamera.WorldToScreenPoint(trackingWorldPoint);
			//*Move the static part of the crosshair object to the brought position.
			staticPart.position = new Vector3(screenPoint.x, screenPoint.y, cachedTransform.position.z);
			//*Turn on static parts of the crosshair object.
			staticPart.gameObject.SetActive(true);
			// The animator parameter must be named exactly "Showing".
			staticCrosshairAnimator.SetBool("Showing", true);
		}

		//*If the trackingWorldPoint is zero, initialize the position of the static part and turn it off.
		else {
			// The position is reset before hiding so the marker never reappears at a stale spot.
			staticPart.anchoredPosition = Vector2.zero;
			staticPart.gameObject.SetActive(false);
		}
	}
}
