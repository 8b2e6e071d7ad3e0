using UnityEngine;

/// <summary>
/// Pulses the light between 0.65 and 1.0 at 0.15 per second on the channels chosen by the changeR,
/// changeG and changeB flags; one full sweep takes about 2.3 seconds.
/// </summary>
public class area_light_controls : MonoBehaviour {
  private Color currentColor;
  private Light areaLight;

  private float min,
                max,
                currentLevel,
                changeRate;

  private bool increase,
               decrease,
               changeComplete;

  public bool changeR,
              changeG,
              changeB;

  private float cachedDeltaTime = 0.02f; // 50fps.

  void Start() {
    // Get the area light and the current color.
    areaLight = GetComponent<Light>();
    currentColor = areaLight.color;

    // Values.
    min = 0.65f;
    max = 1f;
    // Update reads the level back from the first channel that changes.
    currentLevel = currentColor.r;
    changeRate = 0.15f;
    decrease = true;
  }

  void Update() {
    // Get the change in time from this frame to the next.
    cachedDeltaTime = Time.deltaTime;

    currentLevel = changeR ? currentColor.r : changeG ? currentColor.g : currentColor.b;

    // Check for the min and max levels, and increase or decrease the current
    // level IF the change has not yet been completed. Once complete, the light
    // will decrease if it was increasing or the light will increase if it was
    // decreasing. There are a lot of different ways to handle the logic below
    // - it was selected from multiple tests over time, and sticking with this
    // is fine.
    if (!changeComplete) {
      if (increase) {
        if (currentLevel < max) {
          currentLevel += changeRate * cachedDeltaTime;
        } else {
          currentLevel = max;
          // Overshoot is clamped to the limit on the frame after it is passed, and direction flips
          // at the end of that same Update.
          changeComplete = true;
        }
      } else if (decrease) {
        if (currentLevel > min) {
          currentLevel -= changeRate * cachedDeltaTime;
        } else {
          currentLevel = min;
          changeComplete = true;
        }
      }
    }

    // Needed because the last increase step can push the level past 1.0 before the next frame
    // clamps it.
    if (currentLevel > max) {
      currentLevel = max;
    }

    // Using the flags, determine which channel will be increased to the min
    // and max setting.
    if (changeR) {
      currentColor.r = currentLevel;
    }
    if (changeG) {
      currentColor.g = currentLevel;
    }
    if (changeB) {
      currentColor.b = currentLevel;
    }

    // Set the area light's new color.
    areaLight.color = currentColor;

    // Update increase/decrease flags.
    if (changeComplete) {
      if (increase) {
        increase = false;
        decrease = true;
      }else if (decrease) {
        decrease = false;
        increase = true;
      }
      changeComplete = false;
    }
  }
}
