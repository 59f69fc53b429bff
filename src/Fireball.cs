/*
 * An Arrow with a fire sound on start that spawns an explosion at every trigger contact, whether
 * or not it hits the player.
 */
using UnityEngine;

public class Fireball: Arrow
{
    protected override void Start()
    {
        AudioManager.PlaySound("fire");
    }

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
        Instantiate(GamePrefabs.instance.explodePrefab, transform.position, Quaternion.identity);
    }
}
