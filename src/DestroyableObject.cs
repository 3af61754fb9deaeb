/*
 * Clickable object that, on reaching the target, first starts the base disappearance, then costs a
 * life through GameManager and plays the explosion sound.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(PoolObject))]
public class DestroyableObject : ClickableObject
{
    protected override void HitTheTarget()
    {
        base.HitTheTarget();

        if (GameManager.singleton != null && canBeClicked)
        {
            GameManager.singleton.HitTarget();
        }

        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.explosionSound);
        }
    }
}
