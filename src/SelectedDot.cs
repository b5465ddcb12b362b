/*
 * Shows or hides the selected image by setting its GameObject active or inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedDot : MonoBehaviour {
  [SerializeField]
  private Image selectedImage;

  public void SetSelected(bool selected) {
    selectedImage.gameObject.SetActive(selected);
  }
}
