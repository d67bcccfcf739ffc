using UnityEngine;

/// <summary>
/// Singleton kept across scene loads. Instance is the kept one, else one in the scene, else one made
/// from the prefab that Resources holds under the type's name.
/// </summary>
public abstract class SingletonPrefab<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();

            if (instance == null)
            {
                GameObject prefab = Resources.Load<GameObject>(typeof(T).Name);
                if (prefab != null)
                    instance = Instantiate(prefab).GetComponent<T>();
            }

            return instance;
        }
    }

    /// <summary>
    /// The first instance is kept; a later duplicate's object is destroyed.
    /// </summary>
    protected virtual void Awake()
    {
        if (instance == null || instance == this)
        {
            instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
