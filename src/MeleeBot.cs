/*
 * Foot soldier that walks toward its marker each frame. While patrolling, it moves on within 5
 * units of the marker, to the previous waypoint or else the next. It targets the player once
 * within agroDistance until OnDisable resets it, then attacks within attackDistance.
 */
using UnityEngine;

public class MeleeBot : Bot 
{
    protected override void Update()
    {
        base.Update();
        if (!isAlive)
        {
            return;
        }

        LookAtMarker();
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);

        if (myTargetIsPlayer)
        {
            targetMarker.position = playerTransform.position;
            if ((transform.position - targetMarker.position).magnitude < attackDistance)
            {
                Attack();
            }
        }
        else 
        {
            if ((transform.position - targetMarker.position).magnitude < 5)
            {
                currentWayPoint = currentWayPoint.GetPreviousWP() ?? currentWayPoint.GetNextWP();
                RunToWaypoint(currentWayPoint);
            }
            if((transform.position - playerTransform.position).magnitude < agroDistance)
            {
                TargetPlayer();
            }
        }
    }
}
