/*
 * Drives a pooled object that drifts toward a point and tumbles until it is clicked or it touches
 * a trigger tagged as the target. A spawner calls EnableClickableObject to place the object and
 * re-randomize it. Update then moves it by hand each frame while the Rigidbody stays kinematic. A
 * click goes through DisableClickableObject, which may spawn a pooled particle and hand the body
 * to physics with a push. Touching the target goes through HitTheTarget instead. Both paths clear
 * canBeClicked so each object is handled once, and both end in ApplyDisparitionEffect, which
 * returns the object to its pool.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(PoolObject))]
public class ClickableObject : MonoBehaviour
{
    // Associated actions
    protected Rigidbody myRigidbody;
    protected Collider myCollider;
    protected PoolObject myPoolObject;

    /// <summary>
    /// Captured in Awake. Each activation restores it when random scaling is off, so a shrink tween
    /// from the last use does not carry over.
    /// </summary>
    private Vector3 initialScale = Vector3.one;
    /// <summary>
    /// Unit vector toward the target, set by the spawner. Update multiplies it by movementSpeed,
    /// and HitTheTarget uses it to place the hit particle ahead of the object.
    /// </summary>
    private Vector3 movementDirection = Vector3.zero;
    private float currentRotationSpeed = 0f;

    /// <summary>
    /// Cleared on the first click or target hit. Every handler checks it, so a second click, a
    /// later trigger, or a click after a hit does nothing.
    /// </summary>
    public bool canBeClicked = true;

    [Header("On Enable Randomize Settings")]
    // Movement related
    public float minMovementSpeed = 1f;
    public float maxMovementSpeed = 3f;
    /// <summary>
    /// Drawn again between the min and max on each activation in RandomizeTheObject.
    /// </summary>
    private float movementSpeed = 1f;

    // Rotation related
    public bool enableTumble = true;
    /// <summary>
    /// Random vector inside the unit sphere. Its components scale the per-axis Euler rotation, so a
    /// short vector tumbles slowly even at a high speed.
    /// </summary>
    private Vector3 rotationDirection = Vector3.one;
    public float minRotationSpeed = 50f;
    public float maxRotationSpeed = 120f;

    // Scale
    public bool enableRandomScale = true;
    public float minScale = .8f;
    public float maxScale = 1.5f;

    // On sliced settings
    [Space(20f)]
    [Header("On Click Destroy Settings")]
    public bool enableParticleSystem = false;
    public PoolParticleSystem particleSystemToSpawn;
    public bool enableForceAppliedOnClick = true;
    public float forceAppliedOnClick = 50f;
    public bool enableDisparitionScaleEffect = false;
    public float disparitionScaleDuration = .5f;
    public Ease disparitionScaleEase = Ease.Linear;
    public bool enableDelayBeforeDestroying = true;
    public float delayToDestroyIt = .5f;

    // Hit Target
    [Space(20f)]
    [Header("On hit target particle system")]
    public bool enableOnHitTargetParticleSystem = false;
    public PoolParticleSystem onHitTargetParticleSystem;
    public float onHitTargetParticleOffset = 3f;

    private void Awake()
    {
        // Get every components
        myRigidbody = GetComponent<Rigidbody>();
        myCollider = GetComponent<Collider>();
        myPoolObject = GetComponent<PoolObject>();

        // Set parameters
        myRigidbody.isKinematic = true;
        myRigidbody.useGravity = true;
        // The collider is solid, so OnTriggerEnter here depends on the target's collider being a
        // trigger.
        myCollider.isTrigger = false;

        // Other
        initialScale = transform.localScale;
        canBeClicked = true;
        // Each particle prefab is registered with the pool at one instance, so the later
        // GetObjectFromPool calls can find it. A missing prefab turns its option off, so
        // DisableClickableObject and HitTheTarget never reach a null prefab through the flag.
        if (enableParticleSystem)
        {
            if (particleSystemToSpawn != null)
            {
                if (PoolManager.singleton != null)
                {
                    PoolManager.singleton.AddObjectToPoolDictionary(particleSystemToSpawn.GetComponent<PoolObject>(), 1);
                }
                else
                {
                    Debug.LogWarning("We couldn't find a pool manager to add our particle to spawn on destroy.");
                }
            }
            else
            {
                enableParticleSystem = false;
                Debug.LogWarning("You set Enable Particle System on, but you didn't set the Prefab.");
            }
        }
        if (enableOnHitTargetParticleSystem)
        {
            if (onHitTargetParticleSystem != null)
            {
                if (PoolManager.singleton != null)
                {
                    PoolManager.singleton.AddObjectToPoolDictionary(onHitTargetParticleSystem.GetComponent<PoolObject>(), 1);
                }
                else
                {
                    Debug.LogWarning("We couldn't find a pool manager to add our particle to spawn on hit the target.");
                }
            }
            else
            {
                enableOnHitTargetParticleSystem = false;
                Debug.LogWarning("You set the On Hit Target Enable Particle System on, but you didn't set the Prefab.");
            }
        }
    }

    private void Update()
    {
        // Moves in world space using scaled delta time, so the slow-down power-up (time scale 0.5)
        // halves the speed and a time scale of 0 freezes the object. For example, speed 2 at 60
        // fps moves about 0.033 units per frame.
        transform.Translate(movementDirection * movementSpeed * Time.deltaTime, Space.World);
        // Has tumble
        if (enableTumble)
        {
            transform.Rotate(rotationDirection * currentRotationSpeed * Time.deltaTime, Space.Self);
        }
    }

    public void EnableClickableObject(Vector3 position, Quaternion rotation, Vector3 movementDir)
    {
        // Set the booleans
        canBeClicked = true;
        // Reset because a previous click left the body non-kinematic under physics.
        myRigidbody.isKinematic = true;

        // Call pool object
        myPoolObject.ActivatePoolObject();

        // Position
        transform.position = position;

        // Rotation
        transform.rotation = rotation;

        movementDirection = movementDir;

        // Randomize its functioning
        RandomizeTheObject();
    }

    private void RandomizeTheObject()
    {
        // Scale
        if (enableRandomScale)
        {
            // Uniform scale that replaces initialScale. For example, a roll of 1.2 gives (1.2,
            // 1.2, 1.2).
            transform.localScale = Vector3.one * Random.Range(minScale, maxScale);
        }
        else
        {
            transform.localScale = initialScale;
        }

        if (enableTumble)
        {
            rotationDirection = Random.insideUnitSphere;
            currentRotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        }

        movementSpeed = Random.Range(minMovementSpeed, maxMovementSpeed);
    }

    public void DisableClickableObject()
    {
        // The guard makes repeated clicks on an object that is already dying add no particles,
        // force or extra disappearance.
        if (canBeClicked)
        {
            canBeClicked = false;

            if (enableParticleSystem && particleSystemToSpawn != null)
            {
                PoolParticleSystem currentParticleSystem = PoolManager.singleton.GetObjectFromPool(particleSystemToSpawn.GetComponent<PoolObject>()).GetComponent<PoolParticleSystem>();
                currentParticleSystem.EnableParticle(transform.position);
            }

            if (enableForceAppliedOnClick)
            {
                // Released to physics and pushed along the camera's forward axis, away from the
                // viewer. AddForce uses its default force mode, so a heavier body moves less for
                // the same 50.
                myRigidbody.isKinematic = false;
                myRigidbody.AddForce(GameManager.singleton.mainCamera.transform.forward * forceAppliedOnClick);
            }

            ApplyDisparitionEffect();
        }
    }

    protected virtual void HitTheTarget()
    {
        ApplyDisparitionEffect();

        if (enableOnHitTargetParticleSystem)
        {
            PoolParticleSystem currentParticleSystem = PoolManager.singleton.GetObjectFromPool(onHitTargetParticleSystem.GetComponent<PoolObject>()).GetComponent<PoolParticleSystem>();
            // The particle is placed ahead of the object along its travel. For example, direction
            // (0,0,1) with an offset of 3 puts it 3 units further along z.
            Vector3 spawnPosition = transform.position + movementDirection * onHitTargetParticleOffset;
            currentParticleSystem.EnableParticle(spawnPosition);
        }
    }

    private void ApplyDisparitionEffect()
    {
        if (enableDisparitionScaleEffect)
        {
            // SetUpdate(true) runs the tween on unscaled time, so the shrink still completes at a
            // time scale of 0 after a game over. When it completes, the object returns to the
            // pool.
            transform.DOScale(0f, disparitionScaleDuration).SetEase(disparitionScaleEase).SetUpdate(true).OnComplete(() => 
                {
                    DisablePoolObject();
                });
        }
        else
        {
            if (enableDelayBeforeDestroying)
            {
                // Invoke calls the method by name and counts scaled time, so this string must
                // match DisablePoolObject, and the delay stretches while time is slowed.
                Invoke("DisablePoolObject", delayToDestroyIt);
            }
            else
            {
                DisablePoolObject();
            }
        }
    }

    private void DisablePoolObject()
    {
        myPoolObject.DisablePoolObject();
    }

    IEnumerator DisparitionEffectCoroutine()
    {
        float disparitionEffectPercentage = 0f;
        // Progress rises by deltaTime / duration each frame. For example, a duration of 0.5 s at
        // 60 fps reaches zero scale after about 30 frames.
        float rate = 1.0f / disparitionScaleDuration;
        Vector3 startScale = transform.localScale;

        while (disparitionEffectPercentage < 1f)
        {
            disparitionEffectPercentage += rate * Time.deltaTime;
            transform.localScale = Vector3.Lerp(startScale, Vector3.zero, disparitionEffectPercentage);
            yield return null;
        }

        myPoolObject.DisablePoolObject();
    }

    private void OnTriggerEnter(Collider other)
    {
        // The game-over check keeps objects that arrive after the game has ended from costing more
        // lives.
        if (canBeClicked && !GameManager.singleton.gameOver && string.Equals(other.transform.tag, GameSettings.TARGET_TAG))
        {
            // HitTheTarget runs before canBeClicked is cleared, so overrides still see it as true
            // during the first hit.
            HitTheTarget();
            canBeClicked = false;
        }
    }
}
