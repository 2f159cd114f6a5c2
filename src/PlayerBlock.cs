using UnityEngine;

/// <summary>
/// Moves the block along the X and Y curves by a timer that runs forward while shown and backward
/// while hidden.
/// </summary>
public class PlayerBlock : MonoBehaviour
{
    [SerializeField]
    AnimationCurve animCurveY, animCurveX;

    /// <summary>
    /// The block that will be animated up and down
    /// </summary>
    [SerializeField]
    Transform transCached;

    /// <summary>
    /// How Long Must We Get To Peek
    /// </summary>
    [SerializeField]
    float endTime;

    /// <summary>
    /// How long we get to enter
    /// </summary>
    [SerializeField]
    float endTime2;


    /// <summary>
    /// Whether to peek or not. For animation
    /// </summary>
    bool isShown;

    /// <summary>
    /// For animation based on time.
    /// </summary>
    float timer;

    /// <summary>
    /// Animation done here
    /// </summary>
    Vector2 pos;

    /// <summary>
    /// The X where the animation is doe
    /// This will be added to the animation curve,
    /// Because that curve should only be concerned with height.
    /// </summary>
    float xCahced;

    void Start()
    {
        // Starting X is kept so the X curve adds an offset rather than an absolute position.
        pos = transCached.position;
        xCahced = pos.x;
    }

	void Update ()
    {
        if (isShown)
        {
            float t = timer + Time.deltaTime;
            // Forward play is clamped at endTime, holding the peek pose.
            timer = t > endTime ? endTime : t;
        }
        else
        {
            float t = timer - Time.deltaTime;
            // Backward play stops at zero, the rest pose.
            timer = t < 0 ? 0 : t;
        }

        pos.y = animCurveY.Evaluate(timer);
        pos.x = animCurveX.Evaluate(timer) + xCahced;

        transCached.position = pos;
	}

    /// <summary>
    /// Play Peek Forward Animation
    /// </summary>
    public void Show()
    {
        timer = 0;
        isShown = true;
    }

    /// <summary>
    /// Play The Enter Back Animation
    /// </summary>
    public void Hide()
    {
        // Reverse starts at endTime2, not at the current timer, so hiding mid-peek can jump.
        timer = endTime2;
        isShown = false;
    }
}
