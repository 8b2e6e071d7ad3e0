/*
 * Scrolls a UI Text upward until the public scrollingComplete flag turns true, waits 3.3 seconds,
 * then fades the text's alpha to zero and stops. Update runs these three stages in order, each
 * gated by flags that only ever switch on.
 */
using UnityEngine;
using UnityEngine.UI;

public class opening_text_controls : MonoBehaviour 
{
    RectTransform openingTextTransform;
    Vector3 openingTextPosition;

    float movementRate;

    public bool scrollingComplete;
    float timeSinceScrollingComplete;

    bool zoomStarted;

    float cachedDeltaTime = 0.02f;

    float timeToFadeOutText;
    bool fadeOutText;

    Text openingText;

    float fadeOutRate;

    Color openingTextColor;

    bool textFadedOut;

	float finalViewportPoint, finalYScreenPoint;

    /// <summary>
    /// Never assigned, so it keeps its default 0 and serves as the alpha floor for the fade.
    /// </summary>
    float zero;

    void Start()
    {   
        openingTextTransform = GetComponent<RectTransform>();
        openingTextPosition = openingTextTransform.position;
		
		movementRate = 23.5f;

        timeToFadeOutText = 3.3f;

        openingText = GetComponent<Text>();

        fadeOutRate = 0.4f;

        openingTextColor = openingText.color;
    }

    void Update()
    {
        cachedDeltaTime = Time.deltaTime;

        if(!scrollingComplete)
        {
            // Moves 23.5 units per second; at 60 fps that is about 0.39 units per frame.
            openingTextPosition.y += movementRate * cachedDeltaTime;
            openingTextTransform.position = openingTextPosition;
        }

        if(scrollingComplete && !fadeOutText)
        {
            timeSinceScrollingComplete += cachedDeltaTime;
            if(timeSinceScrollingComplete > timeToFadeOutText)
            {
                fadeOutText = true;
            }
        }
        
        if(fadeOutText && !textFadedOut)
        {
			// The color is re-read each frame, so the fade starts from the text's current alpha;
			// at 0.4 per second, a full alpha of 1 reaches zero in 2.5 seconds.
			openingTextColor = openingText.color;
            if(openingTextColor.a > zero)
            {
                openingTextColor.a -= fadeOutRate * cachedDeltaTime;
                openingText.color = openingTextColor;
            }
            else
            {
                textFadedOut = true;
            }
        }
    }
}
