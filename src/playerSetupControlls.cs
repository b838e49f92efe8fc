/*
 * Runs the player car's race behaviour: nitro boost from Left Shift or the on-screen NOS button,
 * waypoint progress with a wrong-way warning, finish handling, and drift, crash and pickup counts
 * sent to InGameScoring. Start caches the car controller's original torque, RPM limit and top
 * speed, which StartNitroBoost raises and StopNitroBoost restores. LateUpdate runs the nitro
 * countdown and distance tracking each frame. Trigger and collision callbacks end the race, reset
 * the clean-driving timer and, in Pursuit mode, damage rammed AI cars.
 */
using UnityEngine;

public class playerSetupControlls : MonoBehaviour
{
    public Transform Chassis;
    public Transform NitroParticleTransform;
    public ParticleSystem[] nitroEffects;
    public MeshRenderer NitroWindEffect;
    public GameObject policeLights;
    public ParticleSystem Explo;

    [HideInInspector]
    public bool isNitroActive;
    public float NitroBoostAvailable;

    [HideInInspector]
    public Transform nextCheckPoint;


	[Header("Extra Sounds")]
	public AudioSource extraSoundsAudioSource;
	public AudioClip NitroBoostStartSound;
	public AudioClip NitroBoostLoopSound;
	public AudioClip NitroCylenderCatchSound;
	public AudioClip PoliceSiren;

	[HideInInspector]
	public RCC_CarControllerV3 CarController;
	private float OrignalEngineTorque;
	private float OrignalMinRPM;
	private float OrignalMaxRPM;
	private float OrignalMaxSpeed;

	[HideInInspector]
	public GamePlayManager _gamePlayManager;
	private UIButtons _uiButtons;

	private float gameStartTime;
	private float gameTime;

	private RCC_CameraConfig carCamera;

	public InGameScoring _gameScoring;

	void Awake(){
		_gameScoring = FindObjectOfType<InGameScoring>();
		Explo.Stop();
		gameStartTime = Time.time;
		_gamePlayManager = FindObjectOfType<GamePlayManager>();
		_uiButtons = FindObjectOfType<UIButtons>();
		CarController = GetComponent<RCC_CarControllerV3> ();
	}
	[HideInInspector]
	public float nitroUpgrade = 10f;

	void LateUpdate()
	{
		gameTime = Time.time - gameStartTime;
		// Clean-driving timer: each 10 seconds without a collision earns one CleanSelectionScore
		// point, and OnCollisionEnter sets it back to zero.
		cleanSelectionTime += Time.deltaTime;
		if (cleanSelectionTime > 10) {
			cleanSelectionTime = 0f;
			_gameScoring.CleanSelectionScore++;
		}

		if(Input.GetKey(KeyCode.LeftShift))
		{
			if (!isNitroActive && NitroBoostAvailable > 0.1f) {
				StartNitroBoost();
			}
			if (NitroBoostAvailable > 0.1f) {
				// Counts down to the deadline set in StartNitroBoost: 10 s left at time 50 gives a
				// deadline of 60, so at time 53 there are 7 s left and the bar fill is 0.7,
				// because the fill assumes a 10-second tank.
				NitroBoostAvailable = NitroActiveTime - Time.time;
				_uiButtons.nitroFill.fillAmount = NitroBoostAvailable/10f;
                if (CarController.speed > 75f)
                {
                    // The wind streak fades in above 75 speed units; at 150 its alpha is
                    // (150-75)/150 = 0.5.
                    NitroWindEffect.material.color = new Color(1, 1, 1, (CarController.speed-75f)/150f);
                }
			} else if (isNitroActive) {
				StopNitroBoost();
			}
		}

		if (_uiButtons.NOSButton.input > 0f) {
			if (!isNitroActive && NitroBoostAvailable > 0.1f) {
				StartNitroBoost();
			}
			if (NitroBoostAvailable > 0.1f) {
				NitroBoostAvailable = NitroActiveTime - Time.time;
				_uiButtons.nitroFill.fillAmount = NitroBoostAvailable/10f;
                if (CarController.speed > 75f)
                {
                    NitroWindEffect.material.color = new Color(1, 1, 1, (CarController.speed - 75f) / 150f);
                }
			} else if (isNitroActive) {
				StopNitroBoost();
			}
		} else if(_uiButtons.NOSButton.input == 0f){
			if(isNitroActive && !Input.GetKey(KeyCode.LeftShift)){
				StopNitroBoost();
			}
		}
		if (isNitroActive) {
			_gameScoring.NitroBoostDuration += Time.deltaTime;
		}

		if(gotWayPoint && !reachedFinishLine && lastWaypoint){
			// Each reached waypoint counts 1000, plus the distance from the previous waypoint, so
			// waypoint 3 and 40 units gives 3040; this stops updating once the finish line is
			// reached.
			distanceTravelled = currentWaypointID * 1000f + Vector3.Distance(lastWaypoint.transform.position, transform.position);
		}
	}

	void Start(){
		// Taken once the upgrades are set: originals are captured once, so a boost is computed
		// from the unboosted values and a stop resets to them without compounding.
		NitroBoostAvailable = nitroUpgrade;
		OrignalEngineTorque = CarController.engineTorque;
		OrignalMaxRPM = CarController.maxEngineRPM;
		OrignalMinRPM = CarController.minEngineRPM;
		OrignalMaxSpeed = CarController.maxspeed;
		// carCamera stays null until this runs one second later, so StartNitroBoost skips
		// assigning the loop clip until then.
		Invoke ("getPlayerScript", 1.0f);
	}

	void getPlayerScript(){
		GameObject playerGO = GameObject.FindWithTag ("Player");
		carCamera = playerGO.GetComponent<RCC_CameraConfig>();

		// In Pursuit mode a looping siren is attached as a child at half volume, fading linearly
		// out to 25 units; endRace stops it.
		if (_gamePlayManager._GameMode == "Pursuit") {
			GameObject siren = new GameObject("Siren");
			siren.transform.parent = gameObject.transform;
			siren.transform.localPosition = new Vector3(0f,0f,0f);
			sirenAudio = siren.AddComponent<AudioSource>();
			sirenAudio.volume = .5f;
			sirenAudio.maxDistance = 25f;
			sirenAudio.rolloffMode = AudioRolloffMode.Linear;
			sirenAudio.clip = PoliceSiren;
			sirenAudio.loop = true;
			sirenAudio.Play ();
		}
	}
		
	public void StartNitroBoost()
	{
		if(carCamera)
		{
			extraSoundsAudioSource.clip = NitroBoostLoopSound;
		}
		extraSoundsAudioSource.Play ();
		extraSoundsAudioSource.loop = true;

		isNitroActive = true;

		// The deadline for the LateUpdate countdown is whatever boost remains, measured from now.
		NitroActiveTime = NitroBoostAvailable + Time.time;
		// Bonuses are fractions of the originals: torque 300 becomes 420, the RPM limit gains 50%
		// and top speed 10%. Callers check isNitroActive first, so the bonuses are not stacked.
		CarController.engineTorque += OrignalEngineTorque * 0.4f;
		CarController.maxEngineRPM += OrignalMaxRPM * 0.5f;
        	CarController.maxspeed += OrignalMaxSpeed * 0.1f;


		for(int i=0; i < NitroParticleTransform.childCount;i++){
			NitroParticleTransform.GetChild (i).GetComponent<ParticleSystem> ().Play ();
		}
	}
	public void StopNitroBoost()
	{
		if(carCamera)
		{
			NitroWindEffect.material.color = new Color (1, 1, 1, 0);
		}
		extraSoundsAudioSource.Stop ();
		CarController.engineTorque = OrignalEngineTorque;
		CarController.maxEngineRPM = OrignalMaxRPM;
        	CarController.maxspeed = OrignalMaxSpeed;

		for(int i=0; i < NitroParticleTransform.childCount;i++){
			NitroParticleTransform.GetChild (i).GetComponent<ParticleSystem> ().Stop ();
		}
		isNitroActive = false;
	}

	/// <summary>
	/// Starts below every waypoint ID, so the first SetWaypoints call advances progress even with
	/// ID 0.
	/// </summary>
	private int currentWaypointID = -1;

	public void RefilNitro(Vector3 pos){

		_gameScoring.NitroCollected++;

		for(int i = 0; i < nitroEffects.Length; i++){
			nitroEffects [i].Play ();
		}
		// Refills to nitroUpgrade and moves the deadline, so an active boost carries on from a
		// full tank.
		NitroBoostAvailable = nitroUpgrade;
		NitroActiveTime = Time.time + NitroBoostAvailable;
		_uiButtons.nitroFill.fillAmount = NitroBoostAvailable/10f;
		extraSoundsAudioSource.PlayOneShot (NitroCylenderCatchSound);

		_gamePlayManager.regenerateNitro (pos);
	}
    
	public int directionCheckWP;
	private float NitroActiveTime;

	[HideInInspector]
	public bool gotWayPoint = false;
	private float NitroActiveTimeMultiplayer = 1f;

	private AudioSource sirenAudio;

	private float tempDistance;
	private bool reachedFinishLine = false;

	private GameObject currentWaypoint;
	private GameObject lastWaypoint;
	public float distanceTravelled;
	public void SetWaypoints(GameObject currentPoint, int waypointID){
		if (_gamePlayManager._GameMode != "Pursuit") {
			// The wrong-way warning shows when the ID is lower than the previous one.
			// directionCheckWP is then overwritten either way, so the warning reflects only the
			// latest pair.
			if (directionCheckWP > waypointID) {
				
				_gamePlayManager.wrongwayObject.SetActive (true);
			} else {
				
				_gamePlayManager.wrongwayObject.SetActive (false);
				directionCheckWP = waypointID;
			}


		}
		directionCheckWP = waypointID;
		// Only a higher ID advances progress, and the old current waypoint becomes lastWaypoint,
		// so lastWaypoint is set only from the second advance on.
		if(waypointID > currentWaypointID){
			currentWaypointID = waypointID;
			if(currentWaypoint != null){
				lastWaypoint = currentWaypoint;
			}
			currentWaypoint = currentPoint;
		}
		if (waypointID > 0) {
			gotWayPoint = true;
		}

	}
	[HideInInspector]
	public bool isSkidding = false;
	private bool skidCalled = false;

	public void playExplo(){
		Explo.Play ();
	}

	public void endRace(){
		if (sirenAudio) {
			sirenAudio.Stop ();
		}

		// The player takes the first empty position slot and the first zero time slot;
		// playerFinalPosition holds that slot's index.
		for (int i = 0; i < _gamePlayManager.GameOverPositions.Length; i++) {
			if (_gamePlayManager.GameOverPositions [i] == string.Empty) {
				_gamePlayManager.GameOverPositions [i] = "You";
				_gamePlayManager.playerFinalPosition = i;
				break;
			}
		}

		for(int i = 0; i < _gamePlayManager.GameOverTimes.Length; i++){
			if (_gamePlayManager.GameOverTimes [i] == 0) {
				_gamePlayManager.GameOverTimes [i] = gameTime;
				break;
			}
		}

		// Freezes the car with input off, the engine toggled and a large brake input;
		// reachedFinishLine then blocks a repeat finish and further distance updates.
		GetComponent<RCC_CarControllerV3> ().canControl = false;
		GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();
		GetComponent<RCC_CarControllerV3> ().brakeInput = 6000f;
		reachedFinishLine = true;
		_gamePlayManager.GameOver ();
	}


	public void addSkidScore(int addScore){
		_gameScoring.DriftScore+= addScore;
		_gameScoring.DriftTime += Time.deltaTime;
		isSkidding = true;
		// Only one disableSkidding is queued per burst, so isSkidding clears 0.5 s after the
		// burst's first call even if calls continue.
		if (!skidCalled) {
			skidCalled = true;
			Invoke ("disableSkidding", .5f);
		}
	}

	void disableSkidding(){
		isSkidding = false;
		skidCalled = false;
	}

	float mytime;
	private float cleanSelectionTime;
	[HideInInspector]
	public bool isInCollission;
	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("FinishLine") && !reachedFinishLine) {
			
			endRace ();
		}
	}

	void OnCollisionEnter(Collision collision){
		// Any collision restarts the clean-driving timer, and hitting a Wall before the finish
		// sets NoWreckScore to 1.
		cleanSelectionTime = 0f;
		if (collision.transform.CompareTag ("Wall") && !reachedFinishLine) {
			_gameScoring.NoWreckScore = 1;
		}

		isInCollission = true;
		// Ramming damage is speed/5, so 100 speed removes 20 power; at zero power the AI car loses
		// its RCC_AICarController and stops boosting.
		if (_gamePlayManager._GameMode == "Pursuit" && collision.transform.tag == "AIPlayer") {
			AIControll ai = collision.gameObject.GetComponent<AIControll> ();
			ai.takePower (CarController.speed / 5f);
			if (ai.carPower <= 0) {
				Destroy (ai.GetComponent<RCC_AICarController> ());
				ai.StopNitroBoost ();
			}
		}
	}

	void OnCollisionExit(Collision collision){
		// Cleared on any exit, even if the car is still touching another collider.
		isInCollission = false;
	}
}
