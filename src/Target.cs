/*
 * Handles health and death for one hittable target. ApplyDamage subtracts from hp, and at zero or
 * below, Die disables the collider and tips the target over with DOTween. When the rotation
 * starts, Die pauses any path movement and disables any FallingTime timer; when it finishes, Die
 * raises the container's OnDieEvent. TargetLevel supplies hp, invulnerability, the optional
 * components and itself through the three setters.
 */
using DG.Tweening;
using UnityEngine;

public class Target : MonoBehaviour
{
    private bool invulneravle;
    private float hp;
    [HideInInspector] public MeshCollider collider;
    [Space]
    public Vector3 targetFallingVector = new Vector3(-90f, -180f, 0f);
    public float durationAnimDead = 0.5f;

    DOTweenPath path;
    FallingTime fallingTime;
    TargetLevel targetLevel;

    public bool IsDead {
        get {
            return isDead;
        }
    }

    bool isDead;

    private void Awake()
    {
        collider = GetComponent<MeshCollider>();
        isDead = false;


    }

    public void SetInvulnarable(bool _invulneravle, float _hp)
    {
        invulneravle = _invulneravle;
        hp = _hp;
    }

    public void SetAdditionalBehavior(DOTweenPath _path, FallingTime _fallingTime)
    {
        path = _path;
        fallingTime = _fallingTime;
    }

    public void SetContainer(TargetLevel _targetLevel)
    {
        targetLevel = _targetLevel;
    }

    public void ApplyDamage(float damage)
    {
        // Dead or invulnerable targets ignore hits. For example, hp 30 drops to 10 after a hit of
        // 20; another 20 takes it below zero, it is clamped to 0, and the target dies once.
        if (!isDead && !invulneravle)
        {
            hp -= damage;

            if(hp <= 0.0f)
            {
                hp = 0.0f;
                Die();
            }
        }
    }

    private void Die()
    {
        isDead = true;
        collider.enabled = false;

        transform.DOLocalRotate(targetFallingVector, durationAnimDead).OnStart(() => 
        {
            if(path)
            {
                path.DOPause();
            }

            if(fallingTime)
            {
                fallingTime.enabled = false;
            }
        }).OnComplete(() => {
            if(targetLevel != null && targetLevel.OnDieEvent != null)
                targetLevel.OnDieEvent.Invoke();
        });
    }
}
