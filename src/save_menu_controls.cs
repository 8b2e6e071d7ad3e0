using System.Collections;
using UnityEngine;
using UnityEngine.UI; // UI text elements.

// This script controls the save slot text elements ("Please select a slot to
// save", "Slot A (empty)", etc.).
public class save_menu_controls : MonoBehaviour {
  private bool isDisplaying;

  private Text instructionsText,
               slotAText,
               slotBText,
               slotCText,
               tipText;

  private float timeToChangeHue = 0.05f,
                flashTimer;

  private Color instructionsDefaultColor,
                instructionsCurrentColor,
                slotADefaultColor,
                slotACurrentColor,
                slotBDefaultColor,
                slotBCurrentColor,
                slotCDefaultColor,
                slotCCurrentColor,
                tipDefaultColor,
                tipCurrentColor;

  private int i;
  private float defaultTextOpacity = 1f,
                defaultShadowOpacity = 0.45f,
                fadeInterval = 0.01f; // Controls rate of fading in/out.

  private Shadow instructionsTextShadow,
                 slotATextShadow,
                 slotBTextShadow,
                 slotCTextShadow,
                 tipTextShadow;
  private Color instructionsShadowStartColor,
                instructionsShadowCurrentColor,
                slotAShadowStartColor,
                slotAShadowCurrentColor,
                slotBShadowStartColor,
                slotBShadowCurrentColor,
                slotCShadowStartColor,
                slotCShadowCurrentColor,
                tipShadowStartColor,
                tipShadowCurrentColor;

  private int numOfGraduatedFloats;
  private float[] graduatedFloats;
  private float hueIncrement,
                 tempFloat;
  private bool hueGoingUp,
               hueGoingDown;

  /// <summary>
  /// Never assigned, so it holds the float default of 0 and is used as a zero constant.
  /// </summary>
  private float zero;

  private bool paused;
  public bool isPausing;

  private float cachedDeltaTime = 0.02f, // Corresponds to 50fps.
                opacityChangeRate = 5.5f,
                currentOpacity;

  // Sets up the various canvas elements.
  void Start() {
    // Get and cache all of the relevant text elements.
    instructionsText = GameObject.Find("instructions-text").GetComponent<Text>();
    slotAText = GameObject.Find("slot-a-text").GetComponent<Text>();
    slotBText = GameObject.Find("slot-b-text").GetComponent<Text>();
    slotCText = GameObject.Find("slot-c-text").GetComponent<Text>();
    tipText = GameObject.Find("tip-text").GetComponent<Text>();

    // Get and cache the default colors.
    instructionsDefaultColor = instructionsText.color;
    instructionsCurrentColor = instructionsDefaultColor;
    slotADefaultColor = slotAText.color;
    slotACurrentColor = slotADefaultColor;
    slotBDefaultColor = slotBText.color;
    slotBCurrentColor = slotBDefaultColor;
    slotCDefaultColor = slotCText.color;
    slotCCurrentColor = slotCDefaultColor;
    tipDefaultColor = tipText.color;
    tipCurrentColor = tipDefaultColor;

    // Get and cache the shadow objects.
    instructionsTextShadow = instructionsText.GetComponent<Shadow>();
    slotATextShadow = slotAText.GetComponent<Shadow>();
    slotBTextShadow = slotBText.GetComponent<Shadow>();
    slotCTextShadow = slotCText.GetComponent<Shadow>();
    tipTextShadow = tipText.GetComponent<Shadow>();

    // Get and cache the starting colors for the shadow objects.
    instructionsShadowStartColor = instructionsTextShadow.effectColor;
    instructionsShadowCurrentColor = instructionsShadowStartColor;
    slotAShadowStartColor  = slotATextShadow.effectColor;
    slotAShadowCurrentColor = slotAShadowStartColor;
    slotBShadowStartColor = slotBTextShadow.effectColor;
    slotBShadowCurrentColor = slotBShadowStartColor;
    slotCShadowStartColor = slotCTextShadow.effectColor;
    slotCShadowCurrentColor = slotCShadowStartColor;
    tipShadowStartColor = tipTextShadow.effectColor;
    tipShadowCurrentColor = tipShadowStartColor;

    // Set up an array of floats that we will use to graduate the hue of the
    // text elements.
    numOfGraduatedFloats = 10;
    graduatedFloats = new float[numOfGraduatedFloats];
    hueIncrement = 0.06f;
    tempFloat = 0.5f;
    // Builds ten steps from 0.5 upward by 0.06: 0.5, 0.56 ... 1.04; the last value is above 1.
    for (i = 0; i < numOfGraduatedFloats; i++) {
      graduatedFloats[i] = tempFloat;
      tempFloat += hueIncrement;
    }

    // Set the alpha or opacity of the text elements to 0. Set the first floats
    // in the graduated color array to the color properties of the current
    // colors, so we can initialize the first colors of the text elements. This
    // gives us a visual cue that the save settings just opened, and in which
    // direction the text color will change.
    i = 0;
    tempFloat = graduatedFloats[i];
    instructionsCurrentColor.b = tempFloat;
    instructionsCurrentColor.a = zero;
    instructionsText.color = instructionsCurrentColor;
    slotACurrentColor.r = tempFloat;
    slotACurrentColor.a = zero;
    slotAText.color =  slotACurrentColor;
    slotBCurrentColor.b = tempFloat;
    slotBCurrentColor.a = zero;
    slotBText.color = slotBCurrentColor;
    slotCCurrentColor.r = tempFloat;
    slotCCurrentColor.a = zero;
    slotCText.color = slotCCurrentColor;
    tipCurrentColor.b = tempFloat;
    tipCurrentColor.a = zero;
    tipText.color = tipCurrentColor;

    // Set the current shadow color to the initial color, and set the alpha or
    // opacity to 0.
    instructionsShadowCurrentColor.g = tempFloat;
    instructionsShadowCurrentColor.a = zero;
    instructionsTextShadow.effectColor = instructionsShadowCurrentColor;
    slotAShadowCurrentColor.g = tempFloat;
    slotAShadowCurrentColor.a = zero;
    slotATextShadow.effectColor = slotAShadowCurrentColor;
    slotBShadowCurrentColor.g = tempFloat;
    slotBShadowCurrentColor.a = zero;
    slotBTextShadow.effectColor = slotBShadowCurrentColor;
    slotCShadowCurrentColor.g = tempFloat;
    slotCShadowCurrentColor.a = zero;
    slotCTextShadow.effectColor = slotCShadowCurrentColor;
    tipShadowCurrentColor.g = tempFloat;
    tipShadowCurrentColor.a = zero;
    tipTextShadow.effectColor = tipShadowCurrentColor;

    // Increment our index one more in preparation for color change.
    i++;

    // At start time, graduate upwards through the color array.
    hueGoingUp = true;

    // Turn each text element off at start time.
    instructionsText.enabled = false;
    slotAText.enabled = false;
    slotBText.enabled = false;
    slotCText.enabled = false;
    tipText.enabled = false;
  }

  // Cycles through the color spectrum of our graduated floats array to give
  // our text elements a neon colored glow.
  void Update() {
    // Get the change in time from this frame to the next.
    cachedDeltaTime = Time.deltaTime;

    // Glow stops while paused; DisplaySaveMenuOptions sets paused for the whole fade, so the glow
    // starts only after the menu is fully shown.
    if (!paused && isDisplaying) {
      // Keep track of time into our timer.
      flashTimer += cachedDeltaTime;

      // If we passed our hue change interval, change the hue.
      if (flashTimer > timeToChangeHue) {
        // Reset our timer.
        flashTimer = zero;

        // To accomplish the glow effect, we alternate between changing the R
        // and the B float channels of the current color.
        tempFloat = graduatedFloats[i];
        instructionsCurrentColor.b = tempFloat;
        instructionsText.color = instructionsCurrentColor;
        slotACurrentColor.r = tempFloat;
        slotAText.color = slotACurrentColor;
        slotBCurrentColor.b = tempFloat;
        slotBText.color = slotBCurrentColor;
        slotCCurrentColor.r = tempFloat;
        slotCText.color = slotCCurrentColor;
        tipCurrentColor.b = tempFloat;
        tipText.color = tipCurrentColor;

        // For the shadow object, we only need to do this for the G float
        // channel and then set the effect color a few lines later.
        instructionsShadowCurrentColor.g = tempFloat;
        instructionsTextShadow.effectColor = instructionsShadowCurrentColor;
        slotAShadowCurrentColor.g = tempFloat;
        slotATextShadow.effectColor = slotAShadowCurrentColor;
        slotBShadowCurrentColor.g = tempFloat;
        slotBTextShadow.effectColor = slotBShadowCurrentColor;
        slotCShadowCurrentColor.g = tempFloat;
        slotCTextShadow.effectColor = slotCShadowCurrentColor;
        tipShadowCurrentColor.g = tempFloat;
        tipTextShadow.effectColor = tipShadowCurrentColor;

        // Increment or decrement the index depending on direction. Once we
        // exceed one end of the list or the other, change direction.
        if (hueGoingUp) {
          i++;
          // The index reverses at 9 and at 0, bouncing 0..9..0 with each end shown once per pass;
          // a colour step happens roughly every 0.05 seconds.
          if (i == numOfGraduatedFloats - 1) {
            hueGoingUp = false;
            hueGoingDown = true;
          }
        } else if (hueGoingDown) {
          i--;
          if (i == 0) {
            hueGoingDown = false;
            hueGoingUp = true;
          }
        }
      }
    }
  }
  
  public void DisplaySaveMenu() {
    // Each call starts another coroutine; currentOpacity is not reset here, so a second call after
    // the menu is shown finds the opacity already at 1 and only snaps to final values.
    StartCoroutine(DisplaySaveMenuOptions());
  }

  /// <summary>
  /// isPausing stays true until the hide coroutine finishes, which lets callers wait for it; paused
  /// stays set after hiding.
  /// </summary>
  public void PauseMenu() {
    StartCoroutine(HideSaveMenuOptions());
    isPausing = true;
    paused = true;
  }

  private IEnumerator DisplaySaveMenuOptions() {
    // Pause coloring animation while we fade in the text elements.
    paused = true;

    // First, turn on all five text objects.
    instructionsText.enabled = true;
    slotAText.enabled = true;
    slotBText.enabled = true;
    slotCText.enabled = true;
    tipText.enabled = true;

    // Gradually fade in the text.
    while (currentOpacity < defaultTextOpacity) {
      // Slowly increment the opacity or alpha value.
      currentOpacity += opacityChangeRate * cachedDeltaTime;

      // Just set this value, no checks needed.
      instructionsCurrentColor.a = currentOpacity;
      slotACurrentColor.a = currentOpacity;
      slotBCurrentColor.a = currentOpacity;
      slotCCurrentColor.a = currentOpacity;
      tipCurrentColor.a = currentOpacity;

      // We want to hit the default opacities, so we must check for going
      // above.
      if (currentOpacity < defaultShadowOpacity) {
        instructionsShadowCurrentColor.a = currentOpacity;
        slotAShadowCurrentColor.a = currentOpacity;
        slotBShadowCurrentColor.a = currentOpacity;
        slotCShadowCurrentColor.a = currentOpacity;
        tipShadowCurrentColor.a = currentOpacity;
      }

      // Update the text and shadow colors.
      instructionsText.color = instructionsCurrentColor;
      slotAText.color = slotACurrentColor;
      slotBText.color = slotBCurrentColor;
      slotCText.color = slotCCurrentColor;
      tipText.color = tipCurrentColor;
      instructionsTextShadow.effectColor = instructionsShadowCurrentColor;
      slotATextShadow.effectColor = slotAShadowCurrentColor;
      slotBTextShadow.effectColor = slotBShadowCurrentColor;
      slotCTextShadow.effectColor = slotCShadowCurrentColor;
      tipTextShadow.effectColor = tipShadowCurrentColor;

      yield return new WaitForSeconds(fadeInterval);
    }

    // Finally, set all of our opacities to our default values and the text and
    // shadow colors as well, to deal with any rounding error we may have from
    // previous calculations.
    instructionsCurrentColor.a = defaultTextOpacity;
    slotACurrentColor.a = defaultTextOpacity;
    slotBCurrentColor.a = defaultTextOpacity;
    slotCCurrentColor.a = defaultTextOpacity;
    tipCurrentColor.a = defaultTextOpacity;
    instructionsShadowCurrentColor.a = defaultShadowOpacity;
    slotAShadowCurrentColor.a = defaultShadowOpacity;
    slotBShadowCurrentColor.a = defaultShadowOpacity;
    slotCShadowCurrentColor.a = defaultShadowOpacity;
    tipShadowCurrentColor.a = defaultShadowOpacity;
    instructionsText.color = instructionsCurrentColor;
    slotAText.color = slotACurrentColor;
    slotBText.color = slotBCurrentColor;
    slotCText.color = slotCCurrentColor;
    tipText.color = tipCurrentColor;
    instructionsTextShadow.effectColor = instructionsShadowCurrentColor;
    slotATextShadow.effectColor = slotAShadowCurrentColor;
    slotBTextShadow.effectColor = slotBShadowCurrentColor;
    slotCTextShadow.effectColor = slotCShadowCurrentColor;
    tipTextShadow.effectColor = tipShadowCurrentColor;

    // Un-pause and set displaying flag. Display routine is complete.
    paused = false;
    isDisplaying = true;
  }

  private IEnumerator HideSaveMenuOptions() {
    // Fade out the text.
    currentOpacity = zero;

    // Just set this value, no checks needed.
    instructionsCurrentColor.a = currentOpacity;
    slotACurrentColor.a = currentOpacity;
    slotBCurrentColor.a = currentOpacity;
    slotCCurrentColor.a = currentOpacity;
    tipCurrentColor.a = currentOpacity;
    instructionsShadowCurrentColor.a = currentOpacity;
    slotAShadowCurrentColor.a = currentOpacity;
    slotBShadowCurrentColor.a = currentOpacity;
    slotCShadowCurrentColor.a = currentOpacity;
    tipShadowCurrentColor.a = currentOpacity;

    // Update the text and shadow colors.
    instructionsText.color = instructionsCurrentColor;
    slotAText.color = slotACurrentColor;
    slotBText.color = slotBCurrentColor;
    slotCText.color = slotCCurrentColor;
    tipText.color = tipCurrentColor;
    instructionsTextShadow.effectColor = instructionsShadowCurrentColor;
    slotATextShadow.effectColor = slotAShadowCurrentColor;
    slotBTextShadow.effectColor = slotBShadowCurrentColor;
    slotCTextShadow.effectColor = slotCShadowCurrentColor;
    tipTextShadow.effectColor = tipShadowCurrentColor;

    // Next, turn off all five text objects.
    instructionsText.enabled = false;
    slotAText.enabled = false;
    slotBText.enabled = false;
    slotCText.enabled = false;
    tipText.enabled = false;

    // Just because.
    yield return new WaitForSeconds(0.05f);

    // Notify level controls that pausing animation is complete.
    isPausing = false;

    // Set displaying flag. Display routine is complete.
    isDisplaying = false;
  }
}
