// Stand-in for Realistic FPS Prefab's effects: positioned one-shot sounds, the object pool, decals
// and arrows, holding what the game reads.
using UnityEngine;

public static class PlayAudioAtPos
{
    // The pitch is not kept: the engine stand-in's AudioSource has no pitch.
    public static AudioSource PlayClipAt(AudioClip clip, Vector3 position, float volume, float spatialBlend,
        float pitch, float minDistance, float maxDistance)
    {
        var go = new GameObject("One shot audio");
        go.transform.position = position;
        var source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.spatialBlend = spatialBlend;
        source.minDistance = minDistance;
        source.maxDistance = maxDistance;
        source.Play();
        Object.Destroy(go, clip != null ? clip.length : 0f);
        return source;
    }
}

public class AzuObjectPool : MonoBehaviour
{
    static AzuObjectPool s_Instance;

    // The scene's pool, else a kept one made on demand.
    public static AzuObjectPool instance
    {
        get
        {
            if (s_Instance == null)
            {
                var go = new GameObject("AzuObjectPool");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<AzuObjectPool>();
            }
            return s_Instance;
        }
    }

    void Awake()
    {
        s_Instance = this;
    }
}

public class FadeOutDecals : MonoBehaviour
{
    public Transform parentObjTransform;
    public GameObject parentObj;
}

public class ArrowObject : MonoBehaviour
{
    public Rigidbody myRigidbody;
    public BoxCollider myBoxCol;
    public bool falling;
}
