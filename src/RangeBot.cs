/*
 * Archer that stands facing the player and starts an attack within agroDistance. It fires one
 * arrow a second later and then switches to fleeing. While fleeing it runs along the waypoint
 * chain, preferring the next waypoint, and stops attacking until OnDisable clears the flag.
 */
using UnityEngine;
using System.Collections;

public class RangeBot : Bot
{
    [SerializeField]
    private Transform arrowSpawnPosition;
    [SerializeField]
    private GameObject arrow;
    private bool runLikeGirl = false;

    protected override void Attack()
    {
        if (attackTimer <= 0)
        {
            botAnimator.SetTrigger("attack");
            // The cooldown is set before the coroutine starts, so if attackSpeed is over a second,
            // further calls during the one-second delay do nothing.
            attackTimer = attackSpeed;

            StartCoroutine(SendArrow());
        }
    }
    IEnumerator SendArrow()
    {
        yield return new WaitForSeconds(1f);

        var arrowTMP = Instantiate(arrow, arrowSpawnPosition.position, arrowSpawnPosition.rotation);
        arrowTMP.transform.Rotate(-75, 0, 0);

        var script = arrowTMP.GetComponent<Arrow>();

        // Aims at a random point 5 to 20 units ahead of the player and up to 2 units to either
        // side, for example 10 forward and 1 to the left.
        script.InitializeAndRun(
            playerTransform.position + 
                playerTransform.forward * Random.Range(5f, 20f) + 
                playerTransform.right * Random.Range(-2f, 2f),
            damage);

        Scared();
    }
    void Scared()
    {
        // Re-targets the current waypoint, so currentWayPoint must be set through RunToWaypoint
        // before the bot first shoots.
        RunToWaypoint(currentWayPoint);
        runLikeGirl = true;
        botAnimator.SetBool("run", true);
        
    }

    protected override void Update()
    {
        base.Update();
        if (!isAlive)
        {
            return;
        }

        if (!runLikeGirl)
        {


            targetMarker.position = playerTransform.position;          
            LookAtMarker();             
            var mag = (transform.position - playerTransform.position).magnitude;
            if (mag < agroDistance)
            {
                Attack();
            }
        }
        else 
        {
            LookAtMarker();
            transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
            var mag = (transform.position - targetMarker.position).magnitude;
            if (mag < 5)
            {
                currentWayPoint = currentWayPoint.GetNextWP() ?? currentWayPoint.GetPreviousWP();
                RunToWaypoint(currentWayPoint);
            }
        } 




    }

    protected override void OnDisable()
    {
        base.OnDisable();
        runLikeGirl = false;
    }

}
