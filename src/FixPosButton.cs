/*
 * After a 0.2 second delay, moves every listed button under this object and sets its world z to
 * -20, keeping x and y.
 */
using UnityEngine;

public class FixPosButton : MonoBehaviour {
  [SerializeField]
  private Transform[] button;
	// Use this for initialization
	void Start () {
    Invoke("SetPos", 0.2f);
	}

  private void SetPos(){
    for (int i = 0; i < button.Length; i++) {
      button[i].SetParent(transform);
      button[i].position = new Vector3(button[i].position.x, button[i].position.y, -20);
    }
  }
}
