/*
 * Mounted enemy with the same patrol, aggro and melee behavior as MeleeBot, except that its attack
 * trigger fires on horsemanAnimator instead of the bot animator.
 */
using UnityEngine;
using HorseRideShooter;

public class MountBot : Bot
{
    [SerializeField]
    private Animator horsemanAnimator;

    /// <summary>
    /// Fires only once attackTimer has reached zero, then resets it to attackSpeed, so with an
    /// attackSpeed of 2 it swings at most once every 2 seconds.
    /// </summary>
    protected override void Attack()
    {
        if (attackTimer <= 0)
        {
            horsemanAnimator.SetTrigger("attack");

            int roll = Random.Range(0, 100);
            if (roll < chanceToHit)
            {
                HorseRideShooter.Player.instance.DamagePlayer(damage);
            }

            attackTimer = attackSpeed;
        }
    }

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
                // The patrol walks backward along the waypoint chain and falls back to the next
                // waypoint only when GetPreviousWP returns null.
                currentWayPoint = currentWayPoint.GetPreviousWP() ?? currentWayPoint.GetNextWP();
                RunToWaypoint(currentWayPoint);
            }
            if ((transform.position - playerTransform.position).magnitude < agroDistance)
            {
                TargetPlayer();
            }
        }
    }
}
