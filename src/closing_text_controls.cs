using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the closing text upward until scrollingComplete is set from outside, waits 3.3 seconds,
/// then fades it out.
/// </summary>
public class closing_text_controls : MonoBehaviour{

	// closing text scrolls up and then stops near the end of the game when the player completes the game.
	private RectTransform closingTextTransform;
	private Vector3 closingTextPosition;
	private float movementRate = 23.5f;
	public bool scrollingComplete;
	private float timeSinceScrollingComplete;
	private bool zoomStarted;
	private float timeToFadeOutText = 3.3f;
	private bool fadeOutText;

	private Text closingText;
	private float fadeOutRate = 0.4f;
	private Color closingTextColor;
	private bool textFadedOut;

	// FINAL POSITION AND VIEW STATS
	private float finalViewportPoint;
	private float finalYScreenPoint;

	private float zero;


	private float cachedDeltaTime = 0.02f;

	// Use this for initialization
	void Start () 
	{
		closingTextTransform = GetComponent<RectTransform>();
		closingTextPosition = closingTextTransform.position;
		closingText = GetComponent<Text>();
		closingTextColor = closingText.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
		cachedDeltaTime = Time.deltaTime;

		if (!scrollingComplete)
		{
			// Scrolling is tied to frame time, so the text moves 23.5 units per second whatever
			// the frame rate.
			closingTextPosition.y += movementRate * cachedDeltaTime;
			closingTextTransform.position = closingTextPosition;
		}

		if (scrollingComplete && !fadeOutText)
		{
			timeSinceScrollingComplete += cachedDeltaTime;

			if (timeSinceScrollingComplete > timeToFadeOutText)
			{
				fadeOutText = true;
			}
		}

		if (fadeOutText && !textFadedOut)
		{
			// The colour is read back each frame so outside changes to the text colour are kept;
			// at 0.4 per second, full opacity fades in about 2.5 seconds.
			closingTextColor = closingText.color;

			if (closingTextColor.a > zero)
			{
				closingTextColor.a -= fadeOutRate * cachedDeltaTime;
				closingText.color = closingTextColor;
			}
			else
			{
				textFadedOut = true;
			}
		}
	}
}
