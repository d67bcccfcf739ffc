using UnityEngine;

namespace CyneVik.ActionShooter
{
    /// <summary>
    /// The training range's grenade spawner, held by LevelData_Tir.
    /// </summary>
    public class SpawnerGun : MonoBehaviour
    {
    }
}
