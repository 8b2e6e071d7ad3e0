using UnityEngine;

/// <summary>
/// Marker placed in the closing text; when it scrolls out of view after having been seen, it ends
/// scrolling or starts the camera zoom.
/// </summary>
public class closing_text_reference_controls : MonoBehaviour {
  public bool isZoomReference,
              isScrollReference;

  private bool isVisible;

  void OnBecameVisible() {
    isVisible = true;
  }

  void OnBecameInvisible() {
    if (isScrollReference) {
      // Check to make sure closing text is still visible. This prevents us
      // from having the cinematic end before all the text is shown. 
      if (isVisible) {
        GameObject.Find("closing-text").GetComponent<closing_text_controls>().scrollingComplete = true;
        isVisible = false;        
      }
    } else if (isZoomReference) {
      // Check to make sure closing text is still visible. This prevents us
      // from having the cinematic end before all the text is shown. 
      if (isVisible) {
        Camera.main.GetComponent<outro_cam_controls>().ZoomIn();
        isVisible = false;
      }
    }
  }
}
