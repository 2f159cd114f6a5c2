using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the stage map and slides it one section while the stick man walks, then starts the next
/// round.
/// </summary>
public class NextStage : MonoBehaviour
{
    /// <summary>
    /// The Game Canvas That Will Be Activated Or Deactivated
    /// </summary>
    [SerializeField]
    GameObject go;

    /// <summary>
    /// The game is told to generate game when this is finished.
    /// </summary>
    [SerializeField]
    Game game;

    /// <summary>
    /// The images used to draw the stick men. Walk and Sit
    /// </summary>
    [SerializeField]
    Sprite[] spriteCont;

    /// <summary>
    /// The image used to make the stickmen blink.
    /// </summary>
    [SerializeField]
    Image imgWalk;

    /// <summary>
    /// We keep changing this to make the page go from left to right.
    /// </summary>
    [SerializeField]
    RectTransform rectTransCloneLine;

    /// <summary>
    /// Image Index
    /// </summary>
    int i;

    /// <summary>
    /// State of the X POs for the game.
    /// </summary>
    float sectionNext, sectionPrev, sectionCurr;


    /// <summary>
    /// timer
    /// </summary>
    float timer;

    float sectionPortion = 73;


	void Start ()
    {
        // The walk frames keep cycling even while the map is hidden.
        InvokeRepeating("Walk",0.125f,0.125f);
        go.SetActive(false);
        // Update stays off until Show so the map does not move.
        enabled = false;
	}

    void Update()
    {
        float t = timer + Time.deltaTime;
        // Clamped to 1 so the slide stops at the end.
        timer = t > 1 ? 1 : t;

        // From sectionPrev at timer 0 to sectionNext at 1.
        sectionCurr = sectionPrev - ((sectionPrev - sectionNext) * timer);
        Vector3 v = rectTransCloneLine.anchoredPosition;
        v.x = sectionCurr;
        rectTransCloneLine.anchoredPosition = v;
    }
	

    public void Show(int level)
    {
        go.SetActive(true);

        //Set the Target X to animate to. This is dependent on level.
        int l = (level > 20) ? 21 : level;
        // With 73 per section, level 3 gives -146 and prev -73.
        sectionNext = (l - 1) * -sectionPortion;
        sectionPrev = (l - 2) * -sectionPortion;
        // Finish runs after two seconds, so the one-second slide rests for a second.
        Invoke("Finish", 2);

        timer = 0;
        enabled = true;

    }

    void Finish()
    {
        enabled = false;
        game.EnterReadyGo();
        go.SetActive(false);
    }

    /// <summary>
    /// Switch Images Between The Two In The SpriteCont
    /// </summary>
    void Walk()
    {
        // Alternates indices 0 and 1, so spriteCont needs at least two sprites.
        i = (i + 1) % 2;
        imgWalk.sprite = spriteCont[i];
    }
}
