using UnityEngine;

namespace CyneVik.ActionShooter
{
    /// <summary>
    /// The training range's grenade room, held by LevelData_Tir.
    /// </summary>
    public class RoomController : MonoBehaviour
    {
    }
}
