using UnityEngine;

/// <summary>
/// Marker placed in the opening text; when it scrolls out of view after having been seen, it ends
/// scrolling or starts the start menu camera's zoom.
/// </summary>
public class opening_text_reference_controls : MonoBehaviour {
  public bool isZoomReference,
              isScrollReference;

  private bool isVisible;

  void OnBecameVisible() {
    isVisible = true;
  }

  void OnBecameInvisible() {
    if (isScrollReference) {
      // Check to make sure opening text is still visible. This prevents us
      // from having the cinematic end before all the text is shown. There may
      // be times where the player enters the level before all text is done
      // scrolling, but we should be accounting for that elsewhere.
      if (isVisible) {
        GameObject.Find("opening-text").GetComponent<opening_text_controls>().scrollingComplete = true;
        isVisible = false;        
      }
    } else if (isZoomReference) {
      // Check to make sure opening text is still visible. This prevents us
      // from having the cinematic end before all the text is shown. There may
      // be times where the player enters the level before all text is done
      // scrolling, but we should be accounting for that elsewhere.
      if (isVisible) {
        Camera.main.GetComponent<start_menu_cam_controls>().ZoomIn();
        isVisible = false;
      }
    }
  }
}
