using UnityEngine;

public class FF_DragCarController : MonoBehaviour {

	public int NosLevel;
	public bool move;
	public bool NosStarted;
	public GameObject Anim;

	// The race's start signal, the same one the opponent's meter answers.
	public void StarterLaunched () {
		move = true;
	}

	// Sent by a nitro pickup that the car enters.
	void boosting () {
		NosStarted = true;
	}
}
