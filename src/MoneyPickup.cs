/*
 * Turns a pickup into score. Start finds the player through the main camera and stops the player's
 * capsule from colliding with this pickup. PickUpItem adds a random amount to ScoreManager and
 * plays the sound. If removeOnUse is set, it releases child decals and arrows and then destroys
 * the object.
 */
using UnityEngine;

public class MoneyPickup : MonoBehaviour
{
    private Transform myTransform;
    private FPSPlayer FPSPlayerComponent;

    [Tooltip("Sound to play when picking up this item.")]
    public AudioClip pickupSound;
    [Tooltip("Amount of health this pickup should restore on use.")]
    public int minMoneyAdd = 10;
    public int maxMoneyAdd = 50;
    [Tooltip("True if this pickup should disappear when used/activated by player.")]
    public bool removeOnUse = true;

    void Start()
    {
        myTransform = transform;
        // Needs a main camera carrying CameraControl whose playerObj has an FPSPlayer, or Start
        // throws.
        FPSPlayerComponent = Camera.main.transform.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>();
        Physics.IgnoreCollision(myTransform.GetComponent<Collider>(), FPSPlayerComponent.FPSWalkerComponent.capsule, true);
    }

    void PickUpItem (GameObject user)
    {
        FPSPlayerComponent = user.GetComponent<FPSPlayer>();
        // The int overload of Random.Range excludes the maximum, so the defaults 10 and 50 give 10
        // to 49.
        int moneyAdd = Random.Range(minMoneyAdd, maxMoneyAdd);
        ScoreManager.AddScore(moneyAdd);
        if (pickupSound)
        {
            PlayAudioAtPos.PlayClipAt(pickupSound, myTransform.position, 0.75f, 1f, 1f, 1f, 500f);
        }
        if (removeOnUse)
        {
            // Runs before Destroy so pooled decals and stuck arrows are moved out and not
            // destroyed with this object.
            FreePooledObjects();
            Destroy(gameObject);
        }
    }

    void FreePooledObjects()
    {
        // Free all decals that are a child of this pickup
        FadeOutDecals[] Decals = gameObject.GetComponentsInChildren<FadeOutDecals>(true);
        foreach (FadeOutDecals decal in Decals)
        {
            // Moves the decal back under the pool and deactivates it so it can be reused.
            decal.parentObjTransform.parent = AzuObjectPool.instance.transform;
            decal.parentObj.SetActive(false);
        }
        ArrowObject[] Arrows = gameObject.GetComponentsInChildren<ArrowObject>(true);
        // Free all arrows that are still a child of this pickup
        foreach (ArrowObject arrow in Arrows)
        {
            // Unparents the arrow and makes it a falling, solid, usable physics object again.
            arrow.transform.parent = null;
            arrow.myRigidbody.isKinematic = false;
            arrow.myBoxCol.isTrigger = false;
            arrow.gameObject.tag = "Usable";
            arrow.falling = true;
        }
    }
}
