using UnityEngine;

public class FF_DragAIController : MonoBehaviour {

	// The climb rate the opponent's needle takes at launch and after each shift.
	public float MeterUp;
}
