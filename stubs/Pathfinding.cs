// Stand-in for the A* pathfinding package's AIDestinationSetter, not its code: no path search, the
// object walks straight toward its target.
using UnityEngine;

namespace Pathfinding;

public class AIDestinationSetter : MonoBehaviour
{
    public Transform target;
    /// <summary>Units per second.</summary>
    public float speed;

    void Update()
    {
        if (target != null)
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
    }
}
