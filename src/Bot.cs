/*
 * Base class for enemy units that holds health, attack stats and a steering marker. Subclasses
 * move the marker along waypoints or onto the player. Awake creates the marker object, and Start
 * fills hp and caches the player's transform. While the bot is alive, Update only counts down the
 * attack cooldown. Damage spawns blood, plays a hit sound and calls Die when hp first reaches
 * zero, and OnDisable restores the alive, full-health state so the object can be reused.
 */
using UnityEngine;

public class Bot : MonoBehaviour
{
    [SerializeField]
    protected Animator botAnimator;
    protected float attackTimer;
    protected Transform target;
    [SerializeField]
    protected Transform targetMarker;
    protected WayPoint currentWayPoint;
    protected Vector3 moveDirection;
    protected Transform playerTransform;
    protected bool myTargetIsPlayer;
    protected bool isAlive = true;
    [SerializeField]
    protected float hp = 1f;
    [SerializeField]
    protected float maxHp = 1f;
    [SerializeField]
    protected float moveSpeed = 1f;
    [SerializeField]
    protected float turnSpeed = 1f;
    [SerializeField]
    protected float chanceToHit = 25f;
    [SerializeField]
    protected int damage = 25;
    [SerializeField]
    protected float attackSpeed = 2f;
    [SerializeField]
    protected float attackDistance = 2f;
    [SerializeField]
    protected float agroDistance = 10f;
    private void Awake()
    {
        // Each bot gets its own unparented marker, so moving the marker never moves the bot; this
        // also replaces any marker assigned in the inspector.
        targetMarker = new GameObject().transform;
        targetMarker.name = "BotMarker";
    }

	void Start () 
    {
        hp = maxHp;
        playerTransform = HorseRideShooter.Player.instance.transform; 
	}
    
    protected virtual void Attack()
    {
        if (attackTimer <= 0)
        {
            botAnimator.SetTrigger("attack");

            // The integer Random.Range excludes 100, so roll is 0 to 99, and a chanceToHit of 25
            // hits on 25 of the 100 possible rolls.
            int roll = Random.Range(0, 100);
            if (roll < chanceToHit)
            {
                HorseRideShooter.Player.instance.DamagePlayer(damage);
            }

            attackTimer = attackSpeed;
        }
    }

    public void LookAtMarker()
    {
        Vector3 _direction = (targetMarker.position - transform.position);
        // Zeroing y keeps the bot upright when the marker is above or below it.
        _direction.y = 0;
        Quaternion _lookRotation = Quaternion.LookRotation(_direction);

        transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * turnSpeed);
    }

    public void RunToWaypoint(WayPoint wp)
    {
        currentWayPoint = wp;
        var waypointPosition = wp.GetRandomPointOnMyWidth();
        targetMarker.position = waypointPosition;
    }

    protected void TargetPlayer()
    {
        target = playerTransform;
        myTargetIsPlayer = true;
    }

    protected virtual void Update()
    {
        if(!isAlive)
        {
            return;
        }

        if (attackTimer > 0)
        {
            attackTimer -= Time.deltaTime;
        }
    }
    public virtual void Damage(int amount)
    {
        Instantiate(GamePrefabs.instance.bloodPrefab, transform.position, Quaternion.identity);
        // Bots with maxHp above 25 use the armored hit sound; the rest pick one of two hit sounds
        // at random.
        if (maxHp > 25)
        {
            AudioManager.PlaySound("swordHitArmor");
        }
        else {
            int roll = Random.Range(0, 2);
            if (roll == 0)
            {
                AudioManager.PlaySound("swordHit");
            }
            else {
                AudioManager.PlaySound("swordHit2");
            }
        }
        // Only a bot with hp left loses hp, so Die runs once; later hits still spawn blood and
        // play a sound.
        if (hp > 0)
        {
            hp -= amount;
            if (hp <= 0)
            {
                Die();
            }
        }
    }

    void Die()
    {
        int roll = Random.Range(0, 2);
        if (roll == 0)
        {
            AudioManager.PlaySound("enemyKilled");
        }
        else {
            AudioManager.PlaySound("enemyKilled2");
        }
        botAnimator.SetTrigger("die");
        isAlive = false;
    }

    protected virtual void OnDisable()
    {
        hp = maxHp;
        myTargetIsPlayer = false;
        moveDirection = Vector3.zero;
        isAlive = true;
    }
}
