/*
 * Animates a title built from child sprite blocks: each block flies in from a random offset to its
 * placed position, flickers between four sprites, and later flies back out. Update advances a
 * chain of timers and one-shot flags, and each flight runs as one coroutine per block. The
 * instance marked isGameTitle drives the sequence, setting startLerpIns and startLerpOuts on the
 * object named "credit". Once both titles have flown out, it shows the start menu and deactivates
 * both objects. Start must fill the per-block arrays before Update and the coroutines read them.
 */
using UnityEngine;
using System.Collections;

public class title_controls : MonoBehaviour 
{
    float timeSinceStart;

    void Start()
    {   
        numOfRotationColors = 4;

        minIndex = 0;
        // The int overload of Random.Range excludes its maximum, so sprite indices run from 0 to
        // 3.
        maxIndex = numOfRotationColors;

        rotationColors = new Sprite[numOfRotationColors];
        rotationColors[0] = color1;
        rotationColors[1] = color2;
        rotationColors[2] = color3;
        rotationColors[3] = color4;

        // Each direct child is one block, and every per-block array below is sized to match.
        numOfBlocks = transform.childCount;
        
        blocks = new Transform[numOfBlocks];
        blockRenderers = new SpriteRenderer[numOfBlocks];
        
        startPositions = new Vector3[numOfBlocks];
        finalPositions = new Vector3[numOfBlocks];
        lerpSpeeds = new float[numOfBlocks];
        journeyLengths = new float[numOfBlocks];
        
        minStartRange = 40f;
        maxStartRange = 100f;
        
        minLerpSpeed = 0.4f;
        maxLerpSpeed = 0.9f;
        
        // The lerp-out delay is counted from scene start, so it becomes 12.2 + 4.2 = 16.4 seconds.
        timeToStartLerpOut += timeToStartEffects;

        // x is a shared field used as the running block index; it is reset to 0 afterward because
        // Update reuses it.
        foreach(Transform block in transform)
        {
            blocks[x] = block;
            blockRenderers[x] = block.GetComponent<SpriteRenderer>();
            lerpSpeeds[x] = Random.Range(minLerpSpeed, maxLerpSpeed);

            startRangeX = Random.Range(minStartRange, maxStartRange);
            startRangeY = Random.Range(minStartRange, maxStartRange);

            randomColor = Random.Range(minIndex, maxIndex);
            
            // A white tint leaves each sprite's own colors unchanged.
            blockRenderers[x].color = Color.white;
            blockRenderers[x].sprite = rotationColors[randomColor];

            startPosition = block.position;
            // neg defaults to 0 and pos is 1, so Range(0, 2) returns 0 or 1 and each axis offset
            // is subtracted or added with even odds; for example, startRangeX 60 with a roll of 0
            // moves the block 60 units left.
            if(Random.Range(neg, pos+1) == neg)
            {
                startPosition.x -= startRangeX;
            }
            else
            {
                startPosition.x += startRangeX;
            }

            if(Random.Range(neg, pos+1) == neg)
            {
                startPosition.y -= startRangeY;
            }
            else
            {
                startPosition.y += startRangeY;
            }

            startPositions[x] = startPosition;

            // The block's placed scene position is where the lerp in ends; the next line moves the
            // block away from it.
            finalPositions[x] = block.position;

            blocks[x].position = startPosition;
            journeyLengths[x] = Vector3.Distance(startPositions[x], finalPositions[x]);
            
            x++;
        }

        x = 0;

        if(isGameTitle)
        {
            startLerpIns = true;

            // Only the game title looks up the credit object, which it later triggers.
            creditTitleControls = GameObject.Find("credit").GetComponent<title_controls>();
        }
    }

    void Update()
    {
        cachedDeltaTime = Time.deltaTime;

        timeSinceStart += cachedDeltaTime;

        // Nothing runs, not even the color flicker, until 4.2 seconds after start.
        if(!effectsStarted)
        {
            if(timeSinceStart > timeToStartEffects)
            {
                effectsStarted = true;
            }
            else
            {
                return;
            }
        }

        if(isGameTitle)
        {
            if(!startLerpOuts)
            {
                if(timeSinceStart > timeToStartLerpOut)
                {
                    startLerpOuts = true;
                }
            }
        }

        if(!changeColors)
        {
            colorTimer += cachedDeltaTime;

            // About every 0.1 seconds, rounded up to whole frames, every block gets a new random
            // sprite.
            if(colorTimer > timeToChangeColors)
            {
                changeColors = true;
            }
        }

        if(changeColors)
        {
            x = 0;

            while(x < numOfBlocks)
            {
                randomColor = Random.Range(minIndex, maxIndex);
                blockRenderers[x].sprite = rotationColors[randomColor];

                x++;
            }

            colorTimer = zero;
            changeColors = false;
        }
        
        if(startLerpIns && !lerpInsStarted)
        {
            x = 0;

            while(x < numOfBlocks)
            {
                // Starts one coroutine per block, each beginning at t = 0 and moving at the
                // block's own speed.
                StartCoroutine(LerpIn(x, zero));
                x++;
            }

            lerpInsStarted = true;
        }

        // The credit title starts lerping in 4.2 seconds after this one did.
        if(lerpInsStarted && isGameTitle && !creditTitleLerpInsStarted)
        {
            timeSinceLerpInsStarted += cachedDeltaTime;
            if(timeSinceLerpInsStarted > timeToStartNextLerpIns)
            {
                creditTitleControls.startLerpIns = true;
                creditTitleLerpInsStarted = true;
            }
        }

        if(startLerpOuts && !lerpOutsStarted)
        {
            x = 0;

            while(x < numOfBlocks)
            {
                StartCoroutine(LerpOut(x, zero));
                x++;
            }

            lerpOutsStarted = true;
        }

        if(lerpOutsStarted && isGameTitle && !creditTitleLerpOutsStarted)
        {
            timeSinceLerpOutsStarted += cachedDeltaTime;
            // timeToStartNextLerpOuts keeps its default 0, so the credit lerp out starts on the
            // next frame with a positive delta; that same frame marks the title sequence complete.
            if(timeSinceLerpOutsStarted > timeToStartNextLerpOuts)
            {
                creditTitleControls.startLerpOuts = true;
                creditTitleLerpOutsStarted = true;

                titleEffectsComplete = true;
            }
        }

        if(titleEffectsComplete)
        {
            timeSinceTitleEffectsComplete += cachedDeltaTime;

            if(!displayStartMenu)
            {
                // Three seconds later the start menu is shown once, and both titles are
                // deactivated, which also stops their Update and coroutines.
                if(timeSinceTitleEffectsComplete > timeToShowStartMenu)
                {
                    displayStartMenu = true;
                }
            }

            if(displayStartMenu && !startMenuDisplayed)
            {
                GameObject.Find("start-menu").GetComponent<start_menu_controls>().DisplayStartMenu();
                startMenuDisplayed = true;

                creditTitleControls.gameObject.SetActive(false);
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each step adds the block's speed times the last frame's delta to t, then waits that long; at
    /// speed 0.5 the trip takes about 2 seconds. Vector3.Lerp clamps t, so an overshoot past 1
    /// lands exactly on the end point.
    /// </summary>
    IEnumerator LerpIn(int x, float t)
    {
        while(t < one)
        {
            t += lerpSpeeds[x] * cachedDeltaTime;

            blocks[x].position = Vector3.Lerp(startPositions[x], finalPositions[x], t);
            yield return new WaitForSeconds(cachedDeltaTime);
        }
    }

    /// <summary>
    /// Mirrors LerpIn, moving from the placed position back to the random start position.
    /// </summary>
    IEnumerator LerpOut(int x, float t)
    {
        while(t < one)
        {
            t += lerpSpeeds[x] * cachedDeltaTime;

            blocks[x].position = Vector3.Lerp(finalPositions[x], startPositions[x], t);
            yield return new WaitForSeconds(cachedDeltaTime);
        }
    }

    float one = 1f;
    
    float timeToChangeColors = 0.1f;

    int pos = 1;

    float timeToStartNextLerpIns = 4.2f;
    float timeToStartLerpOut = 12.2f;
    float timeToShowStartMenu = 3f;
    float timeToStartEffects = 4.2f;
    float cachedDeltaTime = 0.02f;
    
    public Sprite color1, color2, color3, color4;
    int numOfRotationColors;
    Sprite[] rotationColors;
    int randomColor;
    int minIndex, maxIndex;
    int numOfBlocks;
    Transform[] blocks;
    SpriteRenderer[] blockRenderers;
    float zero;
    int x;
    bool changeColors;
    float colorTimer;

    Vector3[] startPositions,finalPositions;
    float[] lerpSpeeds,journeyLengths;

    Vector3 startPosition;
    float minStartRange,maxStartRange;
    float startRangeX,startRangeY;
    float minLerpSpeed,maxLerpSpeed;

    int neg;

    bool lerpInsStarted;
    bool lerpOutsStarted;

    public bool isGameTitle;
    title_controls creditTitleControls;

    bool creditTitleLerpInsStarted;
    bool creditTitleLerpOutsStarted;

    public bool startLerpIns;
    bool startLerpOuts;

    float timeSinceLerpInsStarted;
    float timeSinceLerpOutsStarted;
    float timeToStartNextLerpOuts;

    bool titleEffectsComplete;
    float timeSinceTitleEffectsComplete;

    bool displayStartMenu;

    bool startMenuDisplayed;

    bool effectsStarted;
}
