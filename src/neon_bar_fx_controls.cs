/*
 * Plays a looping neon bar animation driven by two inspector flags. Setting activateEffects builds
 * a pool of 300 bars on first use, cloned from randomly chosen prefabs among the 15 choices and
 * left hidden. Update then shows the bars in five sets of 60, one set per interval of just over
 * 0.1 seconds, hiding the previous set each time. During the first pass each set is laid out left
 * to right from the camera view's left edge, and later passes reuse those positions. Setting
 * deactivateEffects hides every bar and makes the next pass lay them out again.
 */
using UnityEngine;

public class neon_bar_fx_controls : MonoBehaviour
{
	public bool activateEffects;
	public bool deactivateEffects;
	/// <summary>
	/// Keeps the activation block from running more than once until the effect is deactivated.
	/// </summary>
	private bool effectsActive;
	
	public Transform VerticalBarChoice_1;
	public Transform VerticalBarChoice_2;
	public Transform VerticalBarChoice_3;
	public Transform VerticalBarChoice_4;
	public Transform VerticalBarChoice_5;
	public Transform VerticalBarChoice_6;
	public Transform VerticalBarChoice_7;
	public Transform VerticalBarChoice_8;
	public Transform VerticalBarChoice_9;
	public Transform VerticalBarChoice_10;
	public Transform VerticalBarChoice_11;
	public Transform VerticalBarChoice_12;
	public Transform VerticalBarChoice_13;
	public Transform VerticalBarChoice_14;
	public Transform VerticalBarChoice_15;

    private Transform[] verticalBarChoices;
    private Transform[] verticalBars;
    /// <summary>
    /// Pool indexes of the set now on screen, so the next set knows which bars to hide; its 60
    /// slots match one set.
    /// </summary>
    private int[] activeIndexes;
	private Transform nextVerticalBar;
	
	private int numOfChoices;
	private int numOfBarsToFillScreen;
	private int numOfBarSets;
	private int totalNumOfBars;
	/// <summary>
	/// Carried between frames as the pool index where the next set starts.
	/// </summary>
	private int x;
	private int i;
	
	private int startIndex;
	private int endIndex;
	
	private Vector3 sceneCenterPoint;
	private Vector3 tempStorageArea;
	private float barWidth = 0.6f;
	private float zero;
	private bool initialCalculationsApplied;
	private Vector3 viewportPoint;
	private Vector3 barPosition;
	private Vector3 startingBarPosition;
	
	private int minIndex;
	private int maxIndex;
	private int randomIndex;
	private int maxStartIndex;
	
	private bool isFirstDisplayCycle;
	private bool endOfCycle;
	
	private bool displayNextBarSet;
	private bool isDisplayingBarSet;
	private float timeSinceDisplayingBarSet;
	private float timeToDisplayBarSet;

	void Start ()
	{
		numOfChoices = 15;
		numOfBarsToFillScreen = 60;
		numOfBarSets = 5;
		totalNumOfBars = numOfBarsToFillScreen * numOfBarSets;
		
		minIndex = 0;
		maxIndex = numOfChoices - 1;
		randomIndex = minIndex;
		
		verticalBarChoices = new Transform[numOfChoices];
		verticalBars = new Transform[totalNumOfBars];
		activeIndexes = new int[numOfBarsToFillScreen];
		
		x = 0;
		i = 0;
		
		startIndex = 0;
		// Last valid set start: (5 - 1) * 60 = 240, so the final set covers bars 240 to 299.
		maxStartIndex = (numOfBarSets - 1) * numOfBarsToFillScreen;
		
		isFirstDisplayCycle = true;
		
		timeSinceDisplayingBarSet = 0f;
		timeToDisplayBarSet = 0.1f;
		
		verticalBarChoices[0] = VerticalBarChoice_1;
		verticalBarChoices[1] = VerticalBarChoice_2;
		verticalBarChoices[2] = VerticalBarChoice_3;
		verticalBarChoices[3] = VerticalBarChoice_4;
		verticalBarChoices[4] = VerticalBarChoice_5;
		verticalBarChoices[5] = VerticalBarChoice_6;
		verticalBarChoices[6] = VerticalBarChoice_7;
		verticalBarChoices[7] = VerticalBarChoice_8;
		verticalBarChoices[8] = VerticalBarChoice_9;
		verticalBarChoices[9] = VerticalBarChoice_10;
		verticalBarChoices[10] = VerticalBarChoice_11;
		verticalBarChoices[11] = VerticalBarChoice_12;
		verticalBarChoices[12] = VerticalBarChoice_13;
		verticalBarChoices[13] = VerticalBarChoice_14;
		verticalBarChoices[14] = VerticalBarChoice_15;
	}
	
	void Update ()
	{
		if(activateEffects && !effectsActive)
		{
			sceneCenterPoint = new Vector3(zero, -30f, zero);
			tempStorageArea = sceneCenterPoint;
			// Clones are spawned 30 units below the centre point, away from the visible row,
			// before they are hidden.
			tempStorageArea.y = tempStorageArea.y - 30f;
			
	 		// Moves the centre point to the left edge of the viewport at the same height and
	 		// depth, then shifts half a bar right so the first bar sits fully inside the view.
	 		viewportPoint = Camera.main.WorldToViewportPoint(sceneCenterPoint);
			viewportPoint.x = 0f;
			barPosition = Camera.main.ViewportToWorldPoint(viewportPoint);
			barPosition.x = barPosition.x + (barWidth / 2);
			startingBarPosition = barPosition;
			
			// The pool is made on the first activation only and reused after that.
			x = 0;
			// The null check ends the loop as soon as it meets a filled slot, which is how a later
			// activation creates nothing.
			while(x < totalNumOfBars && verticalBars[x] == null)
			{
				// The integer overload excludes its upper bound, hence maxIndex + 1 so that choice
				// 14 can be picked.
				randomIndex = Random.Range(minIndex, maxIndex + 1);
				nextVerticalBar = (Transform) Instantiate(verticalBarChoices[randomIndex], tempStorageArea, Quaternion.identity);
				
				verticalBars[x] = nextVerticalBar;
				verticalBars[x].gameObject.SetActive(false);
				
				x = x + 1;
			}
			
			x = 0;
			
			deactivateEffects = false;
			displayNextBarSet = true;
			effectsActive = true;
		}
		
		if(deactivateEffects)
		{
			activateEffects = false;
			displayNextBarSet = false;
			effectsActive = false;
			
			x = 0;
			while(x < totalNumOfBars)
			{
				verticalBars[x].gameObject.SetActive(false);
				
				x = x + 1;
			}
			
			// Makes the next activation lay the bars out from the left edge again.
			isFirstDisplayCycle = true;
			
			x = 0;
			i = 0;
			
			deactivateEffects = false;
		}
		
		if(effectsActive)
		{
			// The timer runs only after a set has been shown; the strict comparison keeps each set
			// up slightly longer than 0.1 seconds.
			if(!displayNextBarSet && isDisplayingBarSet)
			{
				timeSinceDisplayingBarSet = timeSinceDisplayingBarSet + Time.deltaTime;
				
				if(timeSinceDisplayingBarSet > timeToDisplayBarSet)
				{
					displayNextBarSet = true;
				}
			}
				
			if(displayNextBarSet)
			{
				// After the set ending at bar 299, wrap back to the first set.
				if(endOfCycle)
				{
					x = 0;
					
					endOfCycle = false;
				}

				startIndex = x;
				endIndex = startIndex + numOfBarsToFillScreen;

				if(startIndex <= maxStartIndex)
				{
					if(isFirstDisplayCycle)
					{
						barPosition = startingBarPosition;
					}

					i = 0;
					x = startIndex;
					while(x < endIndex)
					{
						// Hides the bar that held this slot in the previous set; skipped only for
						// the very first set, when no set has been shown yet.
						if(!isFirstDisplayCycle || startIndex > 0)
						{
							verticalBars[activeIndexes[i]].gameObject.SetActive(false);
						}

						activeIndexes[i] = x;
						
						i = i + 1;
						
						verticalBars[x].gameObject.SetActive(true);
						
						// Positions are set only on the first pass, and each set restarts at
						// startingBarPosition, so bars 0, 60, 120 and so on share the left-most
						// spot; later passes only toggle visibility.
						if(isFirstDisplayCycle)
						{
							verticalBars[x].position = barPosition;
							
							barPosition.x = barPosition.x + barWidth;
						}
						
						// Reaching the last pooled bar ends the pass; for example, the set
						// starting at 240 covers bars 240 to 299.
						if(x == totalNumOfBars-1)
						{
							if(isFirstDisplayCycle)
							{
								isFirstDisplayCycle = false;
							}
							
							endOfCycle = true;
						}
						
						x = x + 1;
					}
								
					if(isFirstDisplayCycle)
					{
						barPosition.x = barPosition.x + barWidth;
					}
				}
				
				// Restarting the timer together with isDisplayingBarSet makes the next set wait
				// one full interval.
				timeSinceDisplayingBarSet = zero;
				
				isDisplayingBarSet = true;
				displayNextBarSet = false;
			}
		}
	}
}
