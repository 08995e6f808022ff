// Runs a race as the engine would, sending the clicks, presses and triggers; a line for each result.
using UnityEngine;
using static GameScene;
using static System.Console;

// Stored before Load, so the car choice printed at the end is 2.
PlayerPrefs.SetInt ("SelectedIndex", 2);
// Career is not one of the modes that keep a best time, so the first StopTimer below stores
// nothing.
GameManager.GameType = "Career";
var s = Load ();
var meter = s.Meter;
var enemy = s.EnemyMeter;
var shift = s.ShiftButton.GetComponent<FF_ShiftGear> ();
var carStart = s.PlayerCar.GetComponent<Animation> ()["CarStart"];
var pickup = s.Pickups[0].GetComponent<CollectNos> ();

Engine.Run (0.2f);
Write ($"gas pedal: start rev to fill {meter.GasFill.fillAmount:0.000}; ");
Engine.Run (0.5f);
// From here until release, the meter needle climbs at 70 per second.
Press (s.GasButton, true);
Engine.Run (1f);
Write ($"held 1 s: needle {meter.RPMNeedleRotation:0.0}, fill {meter.GasFill.fillAmount:0.000}, CarStart {Playing (s.PlayerCar, "CarStart")} at {carStart.speed}; ");
Press (s.GasButton, false);
// Two seconds after release, the needle has fallen back and the fill is at its 0.25 rest level.
Engine.Run (2f);
WriteLine ($"released: fill {meter.GasFill.fillAmount:0.000}, CarStart from {carStart.normalizedTime} at {carStart.speed}");

// Both clicks come before the start, so they are refused: the gear stays 1 and nitro does not
// start.
Click (s.ShiftButton);
Click (s.NosButton);
Write ($"before the start: gear {shift.currentGear}, NosStarted {s.Car.NosStarted}; ");
// One click launches the player car, the opponent's meter and the timer through the button's three
// relays.
Click (s.StartButton);
WriteLine ($"start: car move {s.Car.move}, opponent launched {enemy.launched} in gear {enemy.currentGear}, timer {s.Timer.start}");
Press (s.GasButton, true);
Engine.Run (0.5f);
Write ($"needle {meter.RPMNeedleRotation:0.0}; ");
Click (s.ShiftButton);
// The second click lands inside the shift delay and is dropped, so the gear rises only to 2.
Click (s.ShiftButton);
var shake = s.MainCamera.GetComponent<Animation> ()["GearShake"];
// For these 0.2 s the meter is changing gear, so the needle falls about 70 × 0.2 = 14 from where
// it stood.
Engine.Run (0.2f);
Write ($"shift twice at once: gear {shift.currentGear}, collider {s.ShiftButton.GetComponent<Collider> ().enabled}, GearShake layer {shake.layer} speed {shake.speed}, needle drops to {meter.RPMNeedleRotation:0.0}; ");
Engine.Run (0.3f);
// This comes 0.5 s after the first shift, when the button's delay has ended, so the click reaches
// gear 3.
Click (s.ShiftButton);
WriteLine ($"again: gear {shift.currentGear}, meter gear {meter.currentGear}");

Engine.Run (0.5f);
// After the start, the nitro click is accepted.
Click (s.NosButton);
Engine.Run (0.1f);
Write ($"nitro: NosClick {Playing (s.NosButton, "NosClick")}, rays {s.Rays.activeSelf}, sound {s.NosButton.GetComponent<AudioSource> ().isPlaying}, NosStarted {s.Car.NosStarted}, meter rate {meter.MeterSpeed}; ");
// One more second runs the nitro bar out, and the meter rate returns to 70.
Engine.Run (1f);
WriteLine ($"ended: rate {meter.MeterSpeed}, NosStarted {s.Car.NosStarted}, button shown {s.NosButton.activeSelf}");

Write ($"opponent: needle {enemy.RPMNeedleRotation:0.0} at {enemy.MeterSpeed} (MeterUp {s.AI.MeterUp}); ");
enemy.ShiftNow (2);
Engine.Run (0.2f);
Write ($"shift to gear {enemy.currentGear}: changing {enemy.changingGear}, needle {enemy.RPMNeedleRotation:0.0}; ");
Engine.Run (0.8f);
// Once the race has ended, the opponent's needle falls.
enemy.RaceEnded = true;
Write ($"then changing {enemy.changingGear}, needle {enemy.RPMNeedleRotation:0.0}; ");
Engine.Run (0.5f);
WriteLine ($"race ended: needle {enemy.RPMNeedleRotation:0.0}");
s.Timer.SendMessage ("StopTimer");
Write ($"timer stopped at {s.Timer.myTimerLabel.text}: best kept for Career {PlayerPrefs.HasKey ("MissionTime")}; ");
GameManager.GameType = "TimeTrial";
s.Timer.SendMessage ("StopTimer");
WriteLine ($"for TimeTrial {PlayerPrefs.GetInt ("MissionTime")} ms");

// Only the player car's collider sets off the pickup.
Trigger (s.Pickups[0], s.PlayerCar.GetComponent<Collider> ());
Write ($"pickup: NosStarted {s.Car.NosStarted}, camera Boost {Playing (s.MainCamera, "Boost")}, effect {pickup.myEffect.activeSelf}, collider {pickup.collider.enabled}; ");
// ResetAll turns the collected pickup's effect and collider back on.
s.Nos.ResetAll ();
WriteLine ($"reset: effect {pickup.myEffect.activeSelf}, collider {pickup.collider.enabled}");

Click (s.Languages[1].gameObject);
Write ($"language: Spanish checked {s.Languages[1].myToggle.isChecked}, stored {PlayerPrefs.GetString ("SelectedLanguage")} {PlayerPrefs.GetInt ("LangID")}; ");
// Clearing the statics and the scene, while PlayerPrefs keep their values, stands for a restart;
// on the next Load, GameManager's Awake reads Spanish and 1 back.
GameManager.SelectedLanguage = null;
GameManager.LangID = 0;
Engine.Clear ();
s = Load ();
// One frame lets the Start methods run.
Engine.Frame (0.02f);
WriteLine ($"restart: {GameManager.SelectedLanguage} {GameManager.LangID}, Spanish checked {s.Languages[1].myToggle.isChecked}, English {s.Languages[0].myToggle.isChecked}");
s.CopIntro.SetActive (true);
Write ($"cop intro: CopIntro playing {Playing (s.CopIntro, "CopIntro")}; ");
s.CopIntro.SetActive (false);
// CopIntro plays only when it is enabled in cop mode, so it is shown again after the flag is set.
GameManager.isCop = true;
s.CopIntro.SetActive (true);
WriteLine ($"in cop mode {Playing (s.CopIntro, "CopIntro")}");

Write ($"quality: {QualitySettings.currentLevel}");
foreach (var button in new[] { s.HighButton, s.MediumButton, s.LowButton }) {
	Click (button);
	Write ($", {QualitySettings.currentLevel}");
}
WriteLine ();
// No component on the quality object has this method, so the relay's message reaches no receiver
// and the stub logs its error.
s.HighButton.GetComponent<OnClickMsg> ().msg = "SetUltraQuality";
Click (s.HighButton);
s.Child.SendMessage ("ResetNow");
WriteLine ($"reset child: destroyed {s.Child == null}; car choice: {s.Cars.CarToSelect}");
s.Credits.UpdateCredits ();
// Exit ends play, and Engine.Frame does nothing after this.
Click (s.ExitButton);
WriteLine ($"credits: the empty line above; exit: playing {Application.isPlaying}");
