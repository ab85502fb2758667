/*
 * Registers the first instance as a static singleton; ShowIntertitial shows the full-screen ad and
 * prints a message if that call throws.
 */
using UnityEngine;

public class CloseShowIntertitial : MonoBehaviour {
  public static CloseShowIntertitial instan;

	// Use this for initialization
	void Start () {
    if (instan == null) {
      instan = this;
    }
  }

  void ShowIntertitial() {
    try {
      AdMobClass.instan.ShowFullBanner();
    } catch {
      print("Dang ko o scense playGame");
    }
  }
}
