// The engine's part: the scene it would load (tags, components, inspector values, links), and the
// clicks, presses and triggers that NGUI and the physics would send. The example and the tests use it.
using UnityEngine;

/// <summary>
/// Holds a reference to each object and script that the example and the tests drive; Load fills
/// them through Build.
/// </summary>
public class GameScene {
	public GameObject MainCamera, Player, PlayerCar, GasButton, ShiftButton, NosButton, Rays, StartButton, ExitButton, HighButton, MediumButton, LowButton, CopIntro, Child;
	public GameObject[] Pickups;
	public FF_DragCarController Car;
	public FF_DragAIController AI;
	public MeterScript Meter;
	public EnemyMeterScript EnemyMeter;
	public RaceTimer Timer;
	public NosManager Nos;
	public ChangeLanguage[] Languages;
	public CarManager Cars;
	public CreditManager Credits;

	/// <summary>
	/// Build runs inside Engine.Load, so no component wakes while the fields are still being set;
	/// Awake and OnEnable come afterwards, object by object in creation order.
	/// </summary>
	public static GameScene Load () {
		var scene = new GameScene ();
		Engine.Load (scene.Build);
		return scene;
	}

	void Build () {
		// Created first, so in that wake pass its Awake restores the stored language before the
		// language toggles, which are built later, wake.
		new GameObject ().AddComponent<GameManager> ();
		MainCamera = Tagged ("MainCamera");
		MainCamera.AddComponent<Camera> ();
		Clips (MainCamera, "GearShake", "Boost");
		// Anim must name a clip that Clips added just above, because Animation.Play returns false
		// for an unknown name.
		MainCamera.AddComponent<BoostEffect> ().Anim = "Boost";

		Player = Tagged ("Player");
		Car = Player.AddComponent<FF_DragCarController> ();
		Car.NosLevel = 1;
		Car.Anim = PlayerCar = Tagged ("PlayerCar");
		// Parenting makes the car body's transform.root the Player's transform.
		PlayerCar.transform.parent = Player.transform;
		PlayerCar.AddComponent<BoxCollider> ();
		Clips (PlayerCar, "CarStart");
		AI = Tagged ("Enemy").AddComponent<FF_DragAIController> ();
		// At 90 per second the opponent's needle climbs 45 in half a second, the rise the tests
		// check.
		AI.MeterUp = 90;

		Meter = new GameObject ().AddComponent<MeterScript> ();
		Meter.Needle = new GameObject ().transform;
		// 0.25 is the rest level; MeterScript stops lowering the needle once the fill is no longer
		// above it.
		Meter.GasFill = Fill (0.25f);
		// The meter's 0.3 s shift is shorter than the button's 0.5 s delay, so the needle climbs
		// again while further shift clicks are still refused.
		Meter.shiftDelay = 0.3f;
		EnemyMeter = new GameObject ().AddComponent<EnemyMeterScript> ();
		EnemyMeter.Needle = new GameObject ().transform;
		EnemyMeter.GasFill = Fill (0.25f);

		GasButton = Button ();
		GasButton.AddComponent<GasPedal> ().myMeter = Meter;
		ShiftButton = Button ();
		var shift = ShiftButton.AddComponent<FF_ShiftGear> ();
		shift.myMeter = Meter;
		shift.currentGear = 1;
		shift.MaxGears = 5;
		shift.shiftDelay = 0.5f;
		var effect = ShiftButton.AddComponent<GearEffect> ();
		effect.CamTarget = MainCamera.transform;
		effect.anims = new[] { "GearShake" };

		NosButton = Button ();
		Clips (NosButton, "NosClick");
		NosButton.AddComponent<AudioSource> ();
		Rays = new GameObject ();
		// Starts hidden; the nitro button turns it on when nitro fires.
		Rays.SetActive (false);
		var nos = NosButton.AddComponent<FF_NosButton> ();
		nos.Fillbar = Fill (0.99f);
		nos.Rays = Rays;
		nos.Needle = new GameObject ().transform;
		nos.NeedleRotation = 90;
		nos.needleSpeed = 100;
		nos.fill_diff = 0.01f;
		nos.myMeter = Meter;
		nos.NosAudio = new AudioClip ();

		Timer = new GameObject ().AddComponent<RaceTimer> ();
		Timer.myTimerLabel = Timer.gameObject.AddComponent<UILabel> ();
		StartButton = Button ();
		// The start button carries three relays, and one Click reaches all of them, because
		// SendMessage calls OnClick on every component of the object.
		Relay (StartButton, Player, "StarterLaunched");
		Relay (StartButton, EnemyMeter.gameObject, "StarterLaunched");
		Relay (StartButton, Timer.gameObject, "StartNow");
		ExitButton = Button ();
		ExitButton.AddComponent<OnClickExit> ();
		var quality = new GameObject ();
		quality.AddComponent<QualityManager> ();
		Relay (HighButton = Button (), quality, "SetHighQuality");
		Relay (MediumButton = Button (), quality, "SetMediumQuality");
		Relay (LowButton = Button (), quality, "SetLowQuality");

		Nos = new GameObject ().AddComponent<NosManager> ();
		// The same array is the list NosManager holds, so callers can reach the pickups it resets.
		Pickups = Nos.nosChilds = new[] { Pickup (), Pickup () };
		// The ids 0 and 1 are the values later stored as LangID.
		Languages = new[] { Language ("English", 0), Language ("Spanish", 1) };
		CopIntro = new GameObject ();
		Clips (CopIntro, "CopIntro");
		CopIntro.AddComponent<CopCheck> ().Anim = "CopIntro";
		// It is deactivated while loading, so the wake pass skips it and CopCheck's OnEnable first
		// runs when a caller activates the object.
		CopIntro.SetActive (false);
		Cars = new GameObject ().AddComponent<CarManager> ();
		Credits = new GameObject ().AddComponent<CreditManager> ();
		Child = new GameObject ();
		Child.AddComponent<ResetChild> ();
	}

	static GameObject Tagged (string tag) {
		var go = new GameObject ();
		go.tag = tag;
		return go;
	}

	static void Clips (GameObject go, params string[] names) {
		var animation = go.AddComponent<Animation> ();
		foreach (var name in names) animation.AddClip (new AnimationClip (), name);
	}

	static UISprite Fill (float amount) {
		var fill = new GameObject ().AddComponent<UISprite> ();
		fill.fillAmount = amount;
		return fill;
	}

	/// <summary>
	/// Every clickable object needs a collider, because Reaches reads its enabled flag and a
	/// missing collider would be a null reference.
	/// </summary>
	static GameObject Button () {
		var go = new GameObject ();
		go.AddComponent<BoxCollider> ();
		return go;
	}

	static void Relay (GameObject button, GameObject parent, string msg) {
		var relay = button.AddComponent<OnClickMsg> ();
		relay.Parent = parent;
		relay.msg = msg;
	}

	/// <summary>
	/// Built as a button so that Trigger finds the collider that the pickup turns off once it is
	/// collected.
	/// </summary>
	static GameObject Pickup () {
		var go = Button ();
		go.AddComponent<CollectNos> ().myEffect = new GameObject ();
		return go;
	}

	static ChangeLanguage Language (string lang, int id) {
		var language = Button ().AddComponent<ChangeLanguage> ();
		language.myLang = lang;
		language.myID = id;
		language.myToggle = language.gameObject.AddComponent<UIToggle> ();
		return language;
	}

	/// <summary>
	/// True only for the clip last played; the object must have an Animation, or this throws.
	/// </summary>
	public static bool Playing (GameObject go, string clip) => go.GetComponent<Animation> ().IsPlaying (clip);

	// NGUI's clicks and presses, and the physics' triggers, reach only an active object whose collider is on.
	static bool Reaches (GameObject go) => go.activeSelf && go.GetComponent<Collider> ().enabled;
	/// <summary>
	/// An unreachable target gets nothing and no error, so a click on a button whose collider is
	/// off is dropped silently.
	/// </summary>
	public static void Click (GameObject go) { if (Reaches (go)) go.SendMessage ("OnClick"); }
	public static void Press (GameObject go, bool pressed) { if (Reaches (go)) go.SendMessage ("OnPress", pressed); }
	public static void Trigger (GameObject pickup, Collider other) { if (Reaches (pickup)) pickup.SendMessage ("OnTriggerEnter", other); }
}
