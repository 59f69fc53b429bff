/*
 * Eases the camera toward the target's position minus offset each frame and points it at the
 * target; SetTarget switches what it follows.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    [SerializeField]
    private Vector3 offset;
    [SerializeField]
    private float moveSpeed;
    [SerializeField]
    private float rotateSpeed;

    private void Update()
    {
        transform.position = Vector3.Lerp(transform.position, target.position - offset, Time.deltaTime * moveSpeed);

        // The lerp result minus the position equals (target - position) scaled by the factor, so
        // this faces the target directly.
        transform.rotation = Quaternion.LookRotation(Vector3.Lerp(transform.position, target.position, Time.deltaTime * rotateSpeed) - transform.position);
    }

    public void SetTarget(Transform new_target)
    {
        target = new_target;
        
    }
}
