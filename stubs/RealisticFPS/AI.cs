// Stand-in for Realistic FPS Prefab, the NPC library: hit points, death and being used by the
// player; no movement or combat is simulated.
using UnityEngine;

public class AI : MonoBehaviour
{
    public TypeNPC TypeNpc;
    public bool followPlayer;
    public float hitPoints = 100f;
    // Optional body, a child of the NPC with its RemoveBody disabled until death.
    public RemoveBody removeBody;

    bool dead;

    public void ApplyDamage(float damage)
    {
        if (dead) return;
        hitPoints -= damage;
        if (hitPoints > 0f) return;
        dead = true;
        if (removeBody != null)
        {
            removeBody.transform.SetParent(null, true);
            removeBody.npcType = TypeNpc;
            removeBody.enabled = true;
        }
        Singleton<GameplayManager>.Instance.Rules.OnKillAI(this);
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    // The player uses the NPC: hostages and allies follow, a captive ally is freed.
    public void ActivateObject()
    {
        if (dead) return;
        if (TypeNpc == TypeNPC.Hostage || TypeNpc == TypeNPC.Alias)
        {
            followPlayer = true;
        }
        else if (TypeNpc == TypeNPC.AliasCaptive)
        {
            TypeNpc = TypeNPC.Alias;
            var marker = GetComponent<MarkerMap>();
            if (marker != null) marker.ChangeMarkerMap(TypeMinimapMarker.Alias);
            followPlayer = true;
            var rules = Singleton<GameplayManager>.Instance.Rules as BaseRules_CaptiveAlias;
            if (rules != null) rules.UncapitiveAlias(this);
        }
    }
}

public class NPCRegistry : MonoBehaviour
{
    public bool HasHostageFollower()
    {
        foreach (var ai in FindObjectsOfType<AI>())
        {
            if (ai.TypeNpc == TypeNPC.Hostage && ai.followPlayer) return true;
        }
        return false;
    }
}
