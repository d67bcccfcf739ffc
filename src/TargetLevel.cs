/*
 * Spawns the target prefab from GameConstructor as a child at zero local position and rotation. It
 * then hands the Target its hp and invulnerability, the DOTweenPath and FallingTime found on this
 * object, and a reference back here for OnDieEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using CyneVik.GameConstructor;

public class TargetLevel : MonoBehaviour
{
    [Tooltip("Мишень неуязвима")]
    public bool invulnarable;
    [Tooltip("ХП мишени")]
    public float hp;

    public bool snapY = true;

    public UnityEvent OnDieEvent;

    float groundY;
    Target targetScript;

    public void Awake()
    {
        DOTweenPath dotweenPathComponent = GetComponent<DOTweenPath>();
        FallingTime fallingTimeComponent = GetComponent<FallingTime>();
        GameObject prefab = GameConstructor.Instance.GetTargetPrefab();
        GameObject inst = Instantiate(prefab, transform, false);

        inst.transform.localRotation = Quaternion.identity;
        inst.transform.localPosition = Vector3.zero;

        targetScript = inst.GetComponentInChildren<Target>();
        targetScript.SetAdditionalBehavior(dotweenPathComponent, fallingTimeComponent);
        targetScript.SetInvulnarable(invulnarable, hp);
        targetScript.SetContainer(this);

        groundY = inst.transform.position.y;
    }

    public void SetInvulnarable(bool _invulnarable)
    {
        invulnarable = _invulnarable;
        // The configured hp is passed again, so the target's current hp is reset to it; Awake must
        // have run first so that targetScript exists.
        targetScript.SetInvulnarable(invulnarable, hp);
    }
}
