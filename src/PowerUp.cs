/*
 * A clickable pooled pickup holding a power-up type and a duration that defaults to 4.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(PoolObject))]
public class PowerUp : ClickableObject
{
    public PowerUpType powerUpType;
    public float powerUpDuration = 4f;
}
