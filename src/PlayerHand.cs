using UnityEngine;

/// <summary>
/// Plays one punch: slides the hand on its curve, spawns a spark halfway, then hides the hand.
/// </summary>
public class PlayerHand : MonoBehaviour
{
    /// <summary>
    /// Moves The Hand In And Out. Changes Based On Crit Or Miss
    /// </summary>
    [SerializeField]
    AnimationCurve animCurveX;

    /// <summary>
    /// Turned On and Off Based On The Animation Curve
    /// </summary>
    [SerializeField]
    SpriteRenderer sprRndr;

	/// <summary>
    /// Life time of the hand would dictate the total animation time
    /// </summary>
    [SerializeField]
    float lifeTime;

    /// <summary>
    /// The time when the prefab for the spark is spawned
    /// </summary>
    [SerializeField]
    float spawnTime;

	/// <summary>
    /// The transform of the sprite Renderer
    /// Needed as the sprite would be animated using position based on time.
    /// </summary>
    [SerializeField]
    Transform transChild;

    /// <summary>
    /// The transform of this gameobject
    /// Needed as this would be the position of the effect
    /// </summary>
    [SerializeField]
    Transform transCached;

    /// <summary>
    /// For Normal Hits
    /// </summary>
    [SerializeField]
    GameObject prefabHurtSpark;

    /// <summary>
    /// Stars Appear On Crit
    /// </summary>
    [SerializeField]
    GameObject prefabCritSpark;

    /// <summary>
    /// When a prefab is spawned for Normal PRefab, a peow audio is played.
    /// </summary>
    [SerializeField]
    AudioSource audioHit;

    /// <summary>
    /// When a prefab is spawned for Crit Prefab, a extra duscking audio is played
    /// </summary>
    [SerializeField]
    AudioSource audioCrit;

    /// <summary>
    /// animated value pos
    /// </summary>
    float timer;

    /// <summary>
    /// animated transCached
    /// </summary>
    Vector3 pos;

    /// <summary>
    /// used to offset certain animations
    /// </summary>
    Vector3 offset;

    /// <summary>
    /// Crit hits and misses don't have the same animation
    /// </summary>
    bool isCrit;

    /// <summary>
    /// The sprite flashes just as the prefab is spawning.
    /// </summary>
    bool spawnedPrefab = true;

    void Start()
    {
        // Starting past lifeTime keeps the hand hidden until the first Go.
        timer = lifeTime;
    }

    void LateUpdate()
    {
        // LateUpdate moves the hand after this frame's other updates.
        timer += Time.deltaTime;
        pos.x = animCurveX.Evaluate(timer);
        transChild.localPosition = pos;

        // The flag spawns one spark per Go; it starts true so none appears before the first.
        if (timer > spawnTime && spawnedPrefab == false)
        {
            spawnedPrefab = true;
            // Random sideways jitter, up to one unit either way.
            offset.x = Random.Range(-1f, 1f);

            if (isCrit)
            {
                Instantiate(prefabCritSpark, transChild.position + offset, Quaternion.identity);
                audioCrit.Play();
            }
            else
            {
                Instantiate(prefabHurtSpark, transChild.position + offset, Quaternion.identity);
                audioHit.Play();
            }
        }

        if (timer > lifeTime)
        {
            // Hidden by clearing the colour, so the object stays active for the next Go.
            sprRndr.color = Color.clear;
        }
    }

    /// <param name="pos">The position on which to show the hand and prefab</param>
    /// <param name="inIsCrit">Different Animation Is Used Based on If Is Crit or Not</param>
    public void Go(Vector3 pos, bool inIsCrit)
    {
        // Restarts the timer, so a new Go cuts off a punch still running.
        timer = 0; 
        sprRndr.color = Color.white;
        spawnedPrefab = false;
        transCached.position = pos;
        // Crit must be set before the spawn time passes, which this call ensures.
        isCrit = inIsCrit;
    }
}
