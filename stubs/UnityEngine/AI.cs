// Stand-in for the Unity engine: the navigation mesh obstacle component; plain, with no drawing, sound output or physics simulation.
namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour { }
}
