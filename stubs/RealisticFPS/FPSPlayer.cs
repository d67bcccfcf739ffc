// Stand-in for Realistic FPS Prefab, the first-person controller library: the player and its
// parts, holding what the game reads; nothing moves, aims or renders.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public PlayerStat PlayerStat;
    public FPSRigidBodyWalker FPSWalkerComponent;
    public WeaponBehavior WeaponBehaviorComponent;

    bool deathReported;

    void Start()
    {
        PlayerStat.HP = GameSettings.MAX_HP;
        PlayerStat.AP = SingletonPrefab<InventoryManager>.Instance.GetDamageAbsorbPercent();
    }

    // Message from weapons and NPCs; armour absorbs its percentage of the damage.
    public void ApplyDamage(float damage)
    {
        if (PlayerStat.Invulnerable) return;
        PlayerStat.HP -= damage * (100f - PlayerStat.AP) / 100f;
        var gameplay = Singleton<GameplayManager>.Instance;
        if (!deathReported && PlayerStat.HP <= 0f && gameplay.gameState == GameState.Play)
        {
            deathReported = true;
            gameplay.Rules.OnDeathPlayer();
        }
    }
}

public class FPSRigidBodyWalker : MonoBehaviour
{
    public bool crouched;
    public CapsuleCollider capsule;
    public Rigidbody RigidbodyComponent;
    public bool allowCrouch = true;
    public bool allowJumping = true;
    public bool allowLeaning = true;
    public bool allowProne = true;
    public bool allowSprinting = true;
    public bool limitedSprint;
    public bool cancelSprint;
    public PlayerStat playerStat;
    public float sprintSpeed;

    void Update()
    {
        if (playerStat != null) sprintSpeed = playerStat.GetSpeedSprint();
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public Vector3 weaponLookDirection = Vector3.forward;
}

public class CameraControl : MonoBehaviour
{
    public GameObject playerObj;
}
