/*
 * Keeps the player's health and armour clamped to their limits and mirrors every change to the
 * HUD. It switches the player's body between on-foot and in-vehicle modes through LinkCar. Each
 * frame it casts a ray along the weapon's look direction and turns on the minimap marker of any
 * NPC hit. GetSpeedSprint lowers sprint speed as the equipped weight grows.
 */
using UnityEngine;
using UnityEngine.AI;
using CyneVik.ActionShooter;

public class PlayerStat : MonoBehaviour {

    public bool Invulnerable = false;

    private float hp;
    /// <summary>
    /// The setter clamps to 0..MAX_HP, so assigning -5 stores 0, and then refreshes the health
    /// view. The backing field starts at 0 and is not shown on the HUD until the first assignment.
    /// </summary>
    public float HP
    {
        get
        {
            return hp;
        }
        set
        {
            hp = Mathf.Clamp(value, 0, GameSettings.MAX_HP);
            Singleton<BaseUIController>.Instance.HealthStatsView.OnChange(hp);
        }
    }

    private float ap;
    /// <summary>
    /// Clamped to 0..MAX_AP in the same way as HP; each assignment refreshes the armour view.
    /// </summary>
    public float AP
    {
        get
        {
            return ap; 
        }
        set
        {
            ap = Mathf.Clamp(value,0,GameSettings.MAX_AP);
            Singleton<BaseUIController>.Instance.ArmorStatsView.OnChange(ap);
        }
    }

    public FPSRigidBodyWalker FPSWalkerComponent;
    public FPSPlayer FPSPlayerComponent;

    private EnterExitVehicle linkCar;
    /// <summary>
    /// A non-null value makes the body kinematic, turns off its colliders and NavMesh obstacle, and
    /// disables crouch, jump, lean, prone and sprint. It cancels any sprint only when sprint is
    /// limited, and then enters the vehicle. Null reverses every change and exits the current
    /// vehicle before clearing the reference.
    /// </summary>
    public EnterExitVehicle LinkCar
    {
        get { return linkCar; }
        set
        {
            if (value != null)
            {
                FPSWalkerComponent.RigidbodyComponent.isKinematic = true;
                FPSWalkerComponent.GetComponent<SphereCollider>().enabled = false;
                FPSWalkerComponent.GetComponent<CapsuleCollider>().enabled = false;
                FPSWalkerComponent.GetComponent<NavMeshObstacle>().enabled = false;

                FPSWalkerComponent.allowCrouch = false;
                FPSWalkerComponent.allowJumping = false;
                FPSWalkerComponent.allowLeaning = false;
                FPSWalkerComponent.allowProne = false;
                FPSWalkerComponent.allowSprinting = false;
                if (FPSWalkerComponent.limitedSprint)
                    FPSWalkerComponent.cancelSprint = true;
                // The vehicle is stored before EnterVehicle is called, so LinkCar already returns
                // it during that call.
                linkCar = value;
                linkCar.EnterVehicle(transform);
            }
            else
            {
                FPSWalkerComponent.RigidbodyComponent.isKinematic = false;
                FPSWalkerComponent.GetComponent<SphereCollider>().enabled = true;
                FPSWalkerComponent.GetComponent<CapsuleCollider>().enabled = true;
                FPSWalkerComponent.GetComponent<NavMeshObstacle>().enabled = true;

                FPSWalkerComponent.allowCrouch = true;
                FPSWalkerComponent.allowJumping = true;
                FPSWalkerComponent.allowLeaning = true;
                FPSWalkerComponent.allowProne = true;
                FPSWalkerComponent.allowSprinting = true;
                FPSWalkerComponent.cancelSprint = false;

                // ExitVehicle runs while linkCar still holds the vehicle; only after that is the
                // reference cleared.
                linkCar.ExitVehicle(transform);
                linkCar = null;
            }
        }
    }

    private Transform mainCamTransform;
    private RaycastHit hit;

    void Start()
    {
        mainCamTransform = UnityEngine.Camera.main.transform;
    }

    void Update()
    {
        // The ray reaches 100 units and hits only the NPCs layer. Markers are only switched on
        // here and never switched off.
        if(Physics.Raycast(mainCamTransform.position, FPSPlayerComponent.WeaponBehaviorComponent.weaponLookDirection, out hit, 100f,
                                                        1 << LayerMask.NameToLayer("NPCs"))) {
            if(hit.collider.GetComponent<MarkerMap>()) {
                
                hit.collider.GetComponent<MarkerMap>().IsShowing = true;
            }
        }
    }

    public float GetStamina()
    {
        return 0;
    }

    public float GetSpeedSprint()
    {
        // Sprint speed drops from the maximum of 9 to the minimum of 5 as the equipped weight
        // goes from 0 to 70, about 0.057 per unit; for example, a weight of 35 gives 9 - 2 = 7,
        // and a weight above about 157.5 turns it negative.
        return GameSettings.MAX_SPRINT_SPEED - (GameSettings.MAX_SPRINT_SPEED - GameSettings.MIN_SPRINT_SPEED) / GameSettings.MAX_WEIGHT_EQUIP * SingletonPrefab<InventoryManager>.Instance.GetTotalWeightEquip();
    }
}
