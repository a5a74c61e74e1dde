/*
 * Each LateUpdate sets rodObject's local rotation to face targetObject, with the direction
 * flattened onto the XY plane, and stores the same rotation in direction.
 */
using UnityEngine;

public class ShipTest : MonoBehaviour
{
    public GameObject targetObject;
    public GameObject rodObject;
    public Quaternion direction;

    void LateUpdate()
    {
        Vector3 targetPosition = targetObject.transform.position;
        Vector3 targetDirection = targetPosition - transform.position;
        targetDirection.Normalize();
        // Z is dropped after normalizing, so the vector can be shorter than one unit.
        targetDirection = new Vector3(targetDirection.x, targetDirection.y, 0);

        rodObject.transform.localRotation = Quaternion.LookRotation(targetDirection);

        direction = Quaternion.LookRotation(targetDirection);
    }
}
