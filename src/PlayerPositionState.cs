using UnityEngine;

//*A class that determines the current state of the player's position and activates or disactivates the objects that match the state.
public class PlayerPositionState : MonoBehaviour {
	public GameObject walkCrouch;//*A member variable that gets the object to be activated in a walking and crouching state.
	public GameObject crouchRun;//*A member variable that brings the object to be activated in a crouching or running state.

	private void Update() {
		//*When the player presses the crouch key, the crouched member variable of the player has been changed and the object that is in a crouching or running state is activated, the object that is in a walking or crouching state is deactivated.
		if (Singleton<GameplayManager>.Instance.CurrentLevel.fpsPlayer != null && Singleton<GameplayManager>.Instance.CurrentLevel.fpsPlayer.FPSWalkerComponent.crouched) {
			// Exactly one of the two objects is active after every frame.
			crouchRun.SetActive(true);
			walkCrouch.SetActive(false);
		}

		//*Otherwise, deactivate the objects that are currently crouching or running and activate the objects that are walking or crouching.
		else {
			crouchRun.SetActive(false);
			walkCrouch.SetActive(true);
		}
	}
}
