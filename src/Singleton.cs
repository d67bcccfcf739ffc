using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour      /* the "class T : MonoBehaviour" is a generic constraint */
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // Looked up lazily on first access and cached; stays null when no such object exists
            // in the scene.
            if(instance == null)
                instance = FindObjectOfType<T>(); //Find the object in the game

            return instance;
        }
    }

    protected Singleton() { }
}
