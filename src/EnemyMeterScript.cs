/*
 * Animates the AI opponent's RPM needle and gas-fill sprite. Nothing moves until StarterLaunched
 * sets launched. After that, each frame the needle climbs while isAccel is on and no shift is
 * running, and otherwise it sinks while the fill stays above its 0.25 base. StarterLaunched and
 * ShiftNow both start ShiftGears, which runs each gear change.
 */
using UnityEngine;
using System.Collections;

public class EnemyMeterScript : MonoBehaviour {

	public float MeterSpeed = 0.7f;
	public bool isAccel;
	public bool launched;
	public UISprite GasFill;
	public float MeterUpSpeed = 70f;
	public Transform Needle;
	public float RPMNeedleRotation;
	private float shiftDown = 0.18f;
	public float shiftDelay = 0.4f;
	private float ShiftUp;
	public int currentGear;
	public bool changingGear;
	public float fill_diff = 0.003475f;
	public FF_DragAIController Enemy;
    public bool RaceEnded;
    private bool gearsEnd;

	// Use this for initialization
	void Start () {
		Enemy = GameObject.FindWithTag ("Enemy").GetComponent<FF_DragAIController> ();


	}
	

    void Update()
    {
        if (currentGear == 5 && !gearsEnd)
        gearsEnd = true;

        if (launched)
        {

            if (isAccel && !changingGear && !RaceEnded)
            {
                RPMNeedleRotation = RPMNeedleRotation + MeterSpeed * Time.deltaTime;
                Needle.transform.eulerAngles = new Vector3(Needle.transform.eulerAngles.x, Needle.transform.eulerAngles.y, -RPMNeedleRotation);
                // The fill tracks the needle: a rotation of 100 gives 0.25 + 100 × 0.003475 ≈
                // 0.60.
                GasFill.fillAmount = 0.25f + RPMNeedleRotation * fill_diff;
            }
            else
            {

                if (GasFill.fillAmount > 0.25f)
                {

                    RPMNeedleRotation = RPMNeedleRotation - MeterSpeed * Time.deltaTime;
                    Needle.transform.eulerAngles = new Vector3(Needle.transform.eulerAngles.x, Needle.transform.eulerAngles.y, -RPMNeedleRotation);
                    GasFill.fillAmount = 0.25f + RPMNeedleRotation * fill_diff;


                }

            }
        }

    }


	public void StarterLaunched()
	{
		// The climb speed comes from the AI controller, and ShiftGears restores it after every
		// shift.
		MeterUpSpeed = Enemy.MeterUp;
		currentGear = 1;
		isAccel = false;
		launched = true;

		StartCoroutine(ShiftGears());
	}

	public void ShiftNow(int gear)
	{
		isAccel = false;
		currentGear = gear;
		// With the default 0.4 this gives 0.11, which ShiftGears writes back into shiftDelay when
		// it finishes.
		ShiftUp = shiftDelay - 0.29f;

		StartCoroutine(ShiftGears());
	}


	IEnumerator ShiftGears()
	{
		changingGear = true;

        // At 150 the needle drops fast, because changingGear forces Update into its falling branch
        // until the coroutine ends.
        MeterSpeed = 150;

        shiftDelay = Random.Range(0.22f, 0.32f);

        yield return new WaitForSeconds(shiftDelay);

        isAccel = true;

        yield return new WaitForSeconds(0.05f);

        isAccel = false;

        yield return new WaitForSeconds(0.05f);

        isAccel = true;

        shiftDelay = ShiftUp;
        MeterSpeed = MeterUpSpeed;
		changingGear = false;
	}


}
