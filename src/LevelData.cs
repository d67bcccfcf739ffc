/*
 * Holds the scene-side data for a level: the player, the level type that GameplayManager uses to
 * choose rules, and an event raised when the level starts. Subclasses add fields for each mode.
 * GetNPCs collects the scene's AIs of one type.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;

public class LevelData : MonoBehaviour
{
    public FPSPlayer fpsPlayer;
    public LevelType levelType;

    [Header("Events")]
    public UnityEvent levelStarted;
    /// <summary>
    /// Raises levelStarted. Subclasses can override this to add their own start steps.
    /// </summary>
    public virtual void OnLevelStartAfterFade()
    {
        if (levelStarted != null)
            levelStarted.Invoke();
    }

    /// <summary>
    /// Scans all active AI objects in the scene on every call, so repeated calls repeat the search.
    /// It returns an empty list when none match.
    /// </summary>
    public List<AI> GetNPCs(TypeNPC typeNpc)
    {
        List<AI> list = new List<AI>();
        List<AI> listNPC = FindObjectsOfType<AI>().ToList();

        for (int i = 0; i < listNPC.Count; i++)
            if (listNPC[i].TypeNpc == typeNpc)
                list.Add(listNPC[i]);

        return list;
    }
}
