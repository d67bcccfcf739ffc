/*
 * Handles a dead NPC's body: on Start an enemy may spawn one weighted-random pickup, and once
 * bodyStayTime has passed, arrows stuck in the body are released before the body is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemoveBody : MonoBehaviour {

    //Body removal timer
    private float startTime;

    //Chance for item drop values
    [Tooltip("Weapon item pickup that should be spawned after NPC dies (used for single capsule collider NPCs which instantiate ragdoll on death).")]
    public ChanceDrop[] chanceDrop;
    [HideInInspector]
    public TypeNPC npcType;
    private Dictionary<GameObject, int> weights;

    public float bodyStayTime = 15f;

    void Start() {
        startTime = Time.time;

        // Item drops
        weights = new Dictionary<GameObject, int>();
        for (int i = 0; i < chanceDrop.Length; i++) {
            // Dictionary.Add throws if two chanceDrop entries share the same drop prefab.
            weights.Add(chanceDrop[i].drop, chanceDrop[i].chance);
        }

        GameObject dropItem;

        // check chance and instantiate pickup item after enemy die, only used in single capsule collider NPCs
        if (chanceDrop.Length > 0 && npcType == TypeNPC.Enemy) {
            dropItem = WeightedRandomizer.From(weights).TakeOne();

            BaseRules_Survival rules_Survival = GameplayManager.Instance.Rules as BaseRules_Survival;
            // A drop prefab named NonePickup stands for no drop.
            if (dropItem.name != "NonePickup") {
                if (rules_Survival != null && dropItem.name != "MoneyPickup") {
                    Object.Instantiate(dropItem, transform.position, transform.rotation);
                } else {
                    Object.Instantiate(dropItem, transform.position, transform.rotation);
                }
            }
        }
    }

    void FixedUpdate() {
        // Example: a body started at 10s with bodyStayTime 15 is removed on the first fixed step
        // after 25s.
        if (startTime + bodyStayTime < Time.time) {
            ArrowObject[] stuckArrows = gameObject.GetComponentsInChildren<ArrowObject>(true);

            foreach (ArrowObject arrow in stuckArrows) {
                // Unparenting keeps arrows alive, since destroying the body also destroys its
                // children.
                arrow.transform.parent = null;

                arrow.myRigidbody.isKinematic = false;
                arrow.myBoxCol.isTrigger = false;
                arrow.gameObject.tag = "Usable";
                arrow.falling = true;
            }
            Destroy(gameObject);
        }
    }
}
