/*
 * A trigger zone where rescued NPCs are handed in. It tints its material with the game's GUI
 * colour and scrolls the texture while play is running. It shows its minimap marker while enabled
 * and hides it when disabled. When an AI enters during Play, it passes a hostage to whichever
 * hostage-handling rules are active, and passes an ally or captive ally to the captive-ally rules.
 * Each successful hand-off then raises OnHostageEvacution.
 */
using UnityEngine;
using UnityEngine.Events;
using CyneVik.ActionShooter;

public class HostageSavingZone : MonoBehaviour
{
    public UnityEvent OnHostageEvacution;
    public UnityEvent OnEnableEvent;

    private MarkerMap markerMap;
    /// <summary>
    /// The MarkerMap is looked up once, on first use, and cached.
    /// </summary>
    public MarkerMap MarkerMap
    {
        get
        {
            if (markerMap == null)
            {
                markerMap = GetComponent<MarkerMap>();
            }
            return markerMap;
        }
    }

    Material material;
    float offsetTextureX;

    void Awake()
    {
        // Reading MeshRenderer.material gives this renderer its own material copy, so the tint and
        // texture scrolling do not change other objects that share the material.
        material = GetComponent<MeshRenderer>().material;
        material.SetColor("_TintColor", SingletonPrefab<CyneVik.GameConstructor.GameConstructor>.Instance.colorGUI);
    }
    void OnEnable()
    {
        // The enable event fires only when the zone is switched on during Play, not when it is
        // enabled before play starts.
        if(Singleton<GameplayManager>.Instance.gameState == GameState.Play && OnEnableEvent != null)
            OnEnableEvent.Invoke();

        MarkerMap.IsShowing = true;
    }

    void Update()
    {
        if (Singleton<GameplayManager>.Instance.gameState == GameState.Play)
        {
            // The offset grows by half a unit per second of play and resets to 0 after passing
            // 100, which takes about 200 seconds.
            offsetTextureX += Time.deltaTime / 2;
            material.SetTextureOffset("_MainTex", new Vector2(offsetTextureX, 0));
            if (offsetTextureX > 100)
            {
                offsetTextureX = 0;
            }
        }
    }

    void OnDisable()
    {
        MarkerMap.IsShowing = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (Singleton<GameplayManager>.Instance.gameState == GameState.Play)
        {
            // Only colliders that carry an AI component are handled here; anything else entering
            // the zone is ignored.
            AI ai = other.GetComponent<AI>();
            if (ai != null)
            {
                switch (ai.TypeNpc)
                {
                    case TypeNPC.Hostage:
                        // Both casts are tried because hostages are handed in under either the Tir
                        // rules or the Hostages rules. A cast that fails yields null, so only the
                        // rules that are active receive the hostage.
                        var rulestir = Singleton<GameplayManager>.Instance.Rules as BaseRules_Tir;
                        var rules = Singleton<GameplayManager>.Instance.Rules as BaseRules_Hostages;

                        if(rulestir != null)
                        {
                            rulestir.OnHostageSave(ai);
                            if (OnHostageEvacution != null)
                                OnHostageEvacution.Invoke();
                        }

                        if(rules != null){
                            rules.OnHostageSave(ai);
                            if (OnHostageEvacution != null)
                                OnHostageEvacution.Invoke();
                        }

						break;
                    // Captive allies and regular allies fall through to the same handling. Nothing
                    // happens unless the active rules are BaseRules_CaptiveAlias.
                    case TypeNPC.AliasCaptive:
                    case TypeNPC.Alias:
                        var rulesCapative = Singleton<GameplayManager>.Instance.Rules as BaseRules_CaptiveAlias;
                        if (rulesCapative != null)
                        {
                            rulesCapative.OnAliasSaving(ai);
                            if (OnHostageEvacution != null)
                                OnHostageEvacution.Invoke();
                        }
                        break;
                }
            }
        }
    }
}
