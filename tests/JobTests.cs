/*
 * Drives the example's scene through the engine stub's Load, frames and input helpers, and checks
 * each script's behaviour with xUnit. The constructor resets everything kept in statics: the scene
 * and its clock, PlayerPrefs and GameManager's settings. It also captures console output so that
 * log checks can read it. Started loads a scene or reuses one, lets half a second pass so the
 * Start methods run, then clicks the start button. That click is the precondition for shifting,
 * nitro and the opponent's meter.
 */
using System;
using System.IO;
using UnityEngine;
using static GameScene;
using Xunit;

// One test a job through the example's scene, with the branches the jobs rest on. The engine's scene
// is static: the tests of this one class run one at a time, each from an empty scene.
public class JobTests {
	/// <summary>
	/// Receives everything written to the console, including the stub's Debug.Log and
	/// Debug.LogError.
	/// </summary>
	StringWriter log = new ();

	public JobTests () {
		Console.SetOut (log);
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
		GameManager.SelectedLanguage = GameManager.GameType = null;
		GameManager.LangID = 0;
		GameManager.isCop = false;
	}

	static GameScene Started (GameScene s = null) {
		s ??= Load ();
		// Half a second of frames lets the Start methods run before the click.
		Engine.Run (0.5f);
		Click (s.StartButton);
		return s;
	}

	[Fact]
	public void GasPedalRevsTheMeterAndPlaysCarStart () {
		var s = Load ();
		var carStart = s.PlayerCar.GetComponent<Animation> ()["CarStart"];
		Engine.Run (0.5f);
		Press (s.GasButton, true);
		Engine.Run (1f);
		// Held for 1 s at 70 per second, the needle reaches 70, shown as a z angle of -70;
		// CarStart runs at speed 3 while the pedal is down.
		Assert.Equal ((-70f, 3f), (MathF.Round (s.Meter.Needle.eulerAngles.z, 1), carStart.speed));
		// The fill is 0.25 + 70 × 0.003475 ≈ 0.493.
		Assert.True (Playing (s.PlayerCar, "CarStart") && s.Meter.GasFill.fillAmount > 0.49f);
		Press (s.GasButton, false);
		Engine.Run (2f);
		// The needle falls 1.4 a frame from 70, reaching about 0 after 50 frames (one second),
		// which leaves the fill at its rest level within float error.
		Assert.InRange (s.Meter.GasFill.fillAmount, 0.248f, 0.25f);
		// On release, CarStart plays backwards from its end.
		Assert.Equal ((-3f, 1f), (carStart.speed, carStart.normalizedTime));
	}

	[Fact]
	public void StartButtonLaunchesBothCarsAndTheTimer () {
		var s = Started ();
		Assert.True (s.Car.move && s.EnemyMeter.launched && s.Timer.start);
		// The opponent starts in gear 1, with its climb rate taken from the AI's MeterUp of 90.
		Assert.Equal ((1, 90f), (s.EnemyMeter.currentGear, s.EnemyMeter.MeterUpSpeed));
	}

	[Fact]
	public void ShiftGoesUpAGearPerClickToMaxGearsOnlyAfterTheStartAndLocksForShiftDelay () {
		var s = Load ();
		var shift = s.ShiftButton.GetComponent<FF_ShiftGear> ();
		Engine.Run (0.5f);
		// This click comes before the start, so it is refused.
		Click (s.ShiftButton);
		Assert.Equal (1, shift.currentGear);
		Started (s);
		Press (s.GasButton, true);
		Engine.Run (0.5f);
		Click (s.ShiftButton);
		Click (s.ShiftButton);
		Engine.Run (0.2f);
		// The needle climbs to 35 in 0.5 s, then falls 70 × 0.2 = 14 during the meter's shift.
		Assert.Equal ((2, 2, 35f - 14f), (shift.currentGear, s.Meter.currentGear, MathF.Round (s.Meter.RPMNeedleRotation, 1)));
		Engine.Run (0.2f);
		// At 0.4 s the meter's 0.3 s shift is over, but the button's 0.5 s delay is not, so this
		// click is dropped.
		Click (s.ShiftButton);
		Assert.False (s.Meter.changingGear || shift.currentGear != 2);
		// Five more clicks would take the gear to 7, but it stops at MaxGears, 5.
		for (int i = 0; i < 5; i++) { Engine.Run (0.5f); Click (s.ShiftButton); }
		Assert.Equal (5, shift.currentGear);
	}

	[Fact]
	public void GearEffectPlaysTheCameraClipForFourShiftsAtMost () {
		var s = Started ();
		var shake = s.MainCamera.GetComponent<Animation> ()["GearShake"];
		Click (s.ShiftButton);
		Assert.True (Playing (s.MainCamera, "GearShake") && shake.layer == 1 && shake.speed == 0.8f);
		for (int i = 0; i < 3; i++) { Engine.Run (0.5f); Click (s.ShiftButton); }
		// Zeroing the speed shows whether a fifth shift sets it again; it stays 0 because the
		// shake plays for four shifts at most.
		shake.speed = 0;
		Engine.Run (0.5f);
		Click (s.ShiftButton);
		Assert.Equal (0f, shake.speed);
	}

	[Fact]
	public void NitroSpeedsTheMeterUntilTheBarEnds () {
		var s = Started ();
		Click (s.NosButton);
		Assert.True (Playing (s.NosButton, "NosClick") && s.Rays.activeSelf && s.Car.NosStarted && s.NosButton.GetComponent<AudioSource> ().isPlaying);
		Engine.Run (0.5f);
		// Half a second into nitro, the rate is 70 × 1.01, compared to three decimals.
		Assert.Equal (70f * 1.01f, s.Meter.MeterSpeed, 3);
		Engine.Run (0.5f);
		Assert.Equal ((70f, false, false), (s.Meter.MeterSpeed, s.Car.NosStarted, s.NosButton.activeSelf));
	}

	[Fact]
	public void NitroIsRefusedBeforeTheStartASecondTimeAndHiddenAtNosLevelZero () {
		var s = Load ();
		Engine.Run (0.5f);
		Click (s.NosButton);
		Assert.False (s.Rays.activeSelf || s.Car.NosStarted);
		Started (s);
		Click (s.NosButton);
		// The rays are turned off by hand, so a second accepted click would show them again.
		s.Rays.SetActive (false);
		Click (s.NosButton);
		Assert.False (s.Rays.activeSelf);
		s.Car.NosLevel = 0;
		// Added outside Load, the component wakes at once, so hiding at NosLevel 0 shows
		// immediately.
		Assert.False (new GameObject ().AddComponent<FF_NosButton> ().gameObject.activeSelf);
	}

	[Fact]
	public void OpponentMeterClimbsPausesForShiftsAndStopsAtTheEnd () {
		var enemy = Started ().EnemyMeter;
		Engine.Run (0.5f);
		float rotation = enemy.RPMNeedleRotation;
		Engine.Run (0.5f);
		// 90 per second over 0.5 s is 45.
		Assert.Equal (45f, enemy.RPMNeedleRotation - rotation, 1);
		rotation = enemy.RPMNeedleRotation;
		enemy.ShiftNow (2);
		Engine.Run (0.2f);
		Assert.True (enemy.changingGear && enemy.RPMNeedleRotation < rotation);
		Engine.Run (0.3f);
		Assert.False (enemy.changingGear);
		enemy.RaceEnded = true;
		rotation = enemy.RPMNeedleRotation;
		Engine.Run (0.2f);
		Assert.True (enemy.RPMNeedleRotation < rotation);
	}

	[Fact]
	public void TimerShowsTheTimeAndKeepsOnlyALowerOneForTheTimedModes () {
		var s = Started ();
		// Frames of 0.05 s keep the long run short.
		Engine.Run (75.45f, 0.05f);
		Assert.Equal ("01:15:04", s.Timer.myTimerLabel.text);
		s.Timer.StopTimer ();
		Assert.False (PlayerPrefs.HasKey ("MissionTime"));
		// Each timed mode replaces the larger stored 99999 with about 75450 ms.
		foreach (var mode in new[] { "Mission", "Multiplayer", "TimeTrial" }) {
			GameManager.GameType = mode;
			PlayerPrefs.SetInt ("MissionTime", 99999);
			s.Timer.StopTimer ();
			Assert.InRange (PlayerPrefs.GetInt ("MissionTime"), 75440, 75460);
		}
		// A stored time lower than the run's time is kept.
		PlayerPrefs.SetInt ("MissionTime", 1000);
		s.Timer.StopTimer ();
		Assert.Equal (1000, PlayerPrefs.GetInt ("MissionTime"));
	}

	[Fact]
	public void PickupBoostsOnlyThePlayerCarAndTheCameraUntilReset () {
		var s = Load ();
		var pickup = s.Pickups[0].GetComponent<CollectNos> ();
		// The start button's collider is not the car's, so the pickup stays on and nitro does not
		// start.
		Trigger (s.Pickups[0], s.StartButton.GetComponent<Collider> ());
		Assert.False (s.Car.NosStarted || !pickup.collider.enabled);
		Trigger (s.Pickups[0], s.PlayerCar.GetComponent<Collider> ());
		Assert.True (s.Car.NosStarted && Playing (s.MainCamera, "Boost"));
		Assert.False (pickup.myEffect.activeSelf || pickup.collider.enabled);
		s.Nos.ResetAll ();
		Assert.True (pickup.myEffect.activeSelf && pickup.collider.enabled);
	}

	[Fact]
	public void LanguageIsStoredCheckedAndBroughtBackOnRestart () {
		var s = Load ();
		Click (s.Languages[1].gameObject);
		Assert.True (s.Languages[1].myToggle.isChecked);
		GameManager.SelectedLanguage = null;
		GameManager.LangID = 0;
		// Clearing the statics and the scene, while PlayerPrefs keep their values, stands for a
		// restart.
		Engine.Clear ();
		s = Load ();
		Assert.Equal (("Spanish", 1), (GameManager.SelectedLanguage, GameManager.LangID));
		Assert.True (s.Languages[1].myToggle.isChecked && !s.Languages[0].myToggle.isChecked);
	}

	[Fact]
	public void CopIntroPlaysOnEnableInCopModeOnly () {
		var s = Load ();
		s.CopIntro.SetActive (true);
		Assert.False (Playing (s.CopIntro, "CopIntro"));
		s.CopIntro.SetActive (false);
		GameManager.isCop = true;
		s.CopIntro.SetActive (true);
		Assert.True (Playing (s.CopIntro, "CopIntro"));
	}

	[Fact]
	public void QualityComesFromTheSavedChoiceOrTheButtons () {
		QualitySettings.currentLevel = QualityLevel.Fantastic;
		Click (Load ().HighButton);
		Assert.Equal (QualityLevel.Beautiful, QualitySettings.currentLevel);
		// Without a saved choice the level is Fast; "Low" gives Fastest, and so does the unknown
		// "Ultra".
		foreach (var (saved, level) in new[] { (null, QualityLevel.Fast), ("Low", QualityLevel.Fastest), ("Ultra", QualityLevel.Fastest) }) {
			Engine.Clear ();
			if (saved != null) PlayerPrefs.SetString ("Quality", saved);
			Load ();
			// One frame lets the Start methods read the saved choice.
			Engine.Frame (0.02f);
			Assert.Equal (level, QualitySettings.currentLevel);
		}
	}

	[Fact]
	public void ExitQuitsTheApplication () {
		Click (Load ().ExitButton);
		Assert.False (Application.isPlaying);
	}

	[Fact]
	public void ClickRelayWithAMsgNobodyHasLogsTheNoReceiverError () {
		var s = Load ();
		s.HighButton.GetComponent<OnClickMsg> ().msg = "SetUltraQuality";
		Click (s.HighButton);
		// The stub's SendMessage logs this error when no component has the method.
		Assert.Contains ("SendMessage SetUltraQuality has no receiver!", log.ToString ());
	}

	[Fact]
	public void ResetChildDestroysItsObject () {
		var s = Load ();
		s.Child.SendMessage ("ResetNow");
		// The stub's equality makes a destroyed object equal null.
		Assert.True (s.Child == null);
	}

	[Fact]
	public void CarChoiceIsTheStoredIndex () {
		PlayerPrefs.SetInt ("SelectedIndex", 3);
		Assert.Equal (3, Load ().Cars.CarToSelect);
	}

	[Fact]
	public void CreditsLogAnEmptyLine () {
		Load ().Credits.UpdateCredits ();
		// The whole output is exactly one empty line.
		Assert.Equal (Environment.NewLine, log.ToString ());
	}
}
