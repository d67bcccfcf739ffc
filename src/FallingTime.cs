/*
 * Flips a target between an upright Stay pose and a flat Fall pose on a timer, rotating the
 * transform with DOTween. It also switches the child MeshCollider so that only the standing pose
 * can be hit. Awake snaps to the inspector state at once; after that, Update toggles the state
 * only while the gameplay state is Play, each time Time.time reaches nextChangeStateTime, and then
 * schedules the next flip. The first flip waits beginDelay counted from Awake, so if Play starts
 * later than that, the first flip happens on the first Play frame.
 */
using UnityEngine;
using DG.Tweening;

public class FallingTime : MonoBehaviour
{
    public enum StateFalling {
        Stay, Fall
    }

    [Tooltip("Задержка перед началом процесса")]
    public float beginDelay;
    [Tooltip("Задержка между состояниями")]
    public float delayBtwState;
    [Tooltip("Задержка после смены состояния (напр. Stand -> ждать delayBtwState сек -> Fall -> ждать additionDelayAfterStateChange сек -> Stand")]
    public float additionDelayAfterStateChange;

    [Tooltip("Для первой мишени в цепочке - true")]
    public bool isFallingAfterFirst;

    [Space(10f)]
    public StateFalling currentState;

    [Space]
    public Vector3 targetFallingVector = new Vector3(-90f, -180f, 0f);
    public Vector3 targetStayingVector = new Vector3(0f, -180f, 0f);
    public float durationChangeState = 0.3f;

    float startTime;
    float nextChangeStateTime;
    float lastChangeStateTime;
    bool isFirst;

    MeshCollider collider;
    Target target;



    private void Awake()
    {
        collider = GetComponentInChildren<MeshCollider>();
        target = GetComponentInChildren<Target>();

        startTime = Time.time;
        lastChangeStateTime = startTime;

        nextChangeStateTime = lastChangeStateTime + beginDelay;
        isFirst = true;

        // A zero duration applies the starting pose immediately, before any timed flip.
        ChangeStateTarget(currentState, 0f);
    }

    void ChangeStateTarget(StateFalling _stateFalling, float duration)
    {
        currentState = _stateFalling;

        switch(currentState) {
            case StateFalling.Stay:
                collider.enabled = true;

                transform.DOLocalRotate(targetStayingVector, duration).OnComplete(() => {
                });
                break;

            case StateFalling.Fall:
                collider.enabled = false;

                transform.DOLocalRotate(targetFallingVector, duration).OnStart(() =>
                {
                });
                break;
        }
    }

    private void Update()
    {
        if(Singleton<GameplayManager>.Instance.gameState == GameState.Play)
        {
            StateFalling nextState;

            if(currentState == StateFalling.Fall)
            {
                nextState = StateFalling.Stay;
            } else {
                nextState = StateFalling.Fall;
            }

            if(Time.time >= nextChangeStateTime)
            {
                ChangeStateTarget(nextState, durationChangeState);

                // With an extra delay the waits alternate, and isFirst chooses which one comes
                // next. For example, delayBtwState 2, additionDelayAfterStateChange 1 and
                // isFallingAfterFirst false give waits of 2, 1, 2, 1 after successive flips, while
                // isFallingAfterFirst true gives 1, 2, 1, 2.
                if(additionDelayAfterStateChange > 0)
                {
					if (isFirst)
					{
						nextChangeStateTime = Time.time + (!isFallingAfterFirst ? delayBtwState : additionDelayAfterStateChange);
					}
					else
					{
						nextChangeStateTime = Time.time + (!isFallingAfterFirst ? additionDelayAfterStateChange : delayBtwState);
					}

					isFirst = !isFirst;
				} else
                {
                    nextChangeStateTime = Time.time + delayBtwState;
                }

                lastChangeStateTime = Time.time;
            }
        }
    }
}
