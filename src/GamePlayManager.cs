using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GamePlayManager : MonoBehaviour
{
	// UIButtons for controlling car Accelaration/ Torque / Maximum Speed / Nitro
	public UIButtons _UIButtons;
	[Space(15f)]
	public GameObject MainCamera;    // Main Camera of the Game Play Scene
	public GameObject goText;        // Go UI text in game play start
	public GameObject[] carsPrefabs;    // Array of Prefabs which contain all the cars for Player
	public GameObject[] PlayerPoliceCars; // Array for All Police cars objects for the store
	public GameObject[] AICarsPrefabs;     // Array of prefabs which contains all AI cars for enemy
	public GameObject[] InitialPositions;  // An array of objects of the Empty game objects which contains initial positions of the cars for Classic and Verses mode
	public GameObject[] PursuitInitialPoints; // An array of objects of the Empty game objects which contains initial positions of the cars for Pursuit mode
	public GameObject[] CircuitInitialPositions; // An array of objects of the Empty game objects which contains initial positions of the cars for Drift mode
	public GameObject[] WayPoints;		                       // Array of objects for all the waypoints for all the AI and Player cars
	public GameObject ElemInitialPositions;                // A game object containing all the initial positions for all the cars in Elimination mode
	public GameObject WaypointsContainerNitro;             // A game object containing the extra waypoints for placement of nitro objects in the game
	public GameObject CircuitWaypoints;                    // A game object containing all the waypoints for Circuit based maps
	public GameObject Rings;                               // A game object containing all the Rings for Driift GameMode
	public GameObject[] RoadTypes;                         // An array of game objects of the game levels providing different environment scenes
	public GameObject nitroPrefab;                         // A prefab of the nitro object which is placed on the tracks 
	public Text gameTimeText;                              // A UI text for displaying time in the game
	public Text gamePlayPlayerPositionText;                // A UI text for displaying the player position in the game
	public Text driftScoreText;                            // A ui text for displaying the drift score in the game
	[HideInInspector]
	public int selectedTrack;                              //Selected level from the level selection
	[HideInInspector]
	public float[] GameOverTimes;                          // An array for keeping the container of the game over times of all racers
	[HideInInspector]
	public string[] GameOverPositions;                     // An array for keeping the container of the game over positions of all racers
	public GameObject[] RampObjects;                       //An array of the ramp objects containing all the ramps in the game
	//Game Over UI Elements
	[Header("Game Over UI Elements")]
	public GameObject gameOverScreen;                      // The game over screen game object
	public Image playerIconImage;                          // The UI image of player icon
	public Text playerNameText;                            // The UI text for player name
	public Text playerTimeText;                            // The UI text for player time
	public Image playerPositionImage;                      // An UI image for the player position in the game
	public Image[] playerStars;                            // An array of UI images containing the stars
	public Text CashAward;                                 // An UI text for the cash awarded in the game
	public Image[] AIPlayerIconImages;                     // An array of UI images for the AI players icons
	public Text[] AIPlayerNameTexts;                       // An array of UI texts for the names of the AI players
	public Text[] AIPlayerTimeTexts;                       // An array of UI text for the times of all AI players

	public GameObject pauseScreen;                         // Game object for the game pause screen
	public GameObject loadingScreen;                       // Game object for the Loading Screen

	public Sprite[] playerIconSprites;                     // An array of all the sprites of the player icon
	public Sprite[] positionSprites;                       // An array of all the sprites of the player position
	public string[] playerNames;                           // An array of all the names of the AIPlayers

	public AudioSource MusicAudioSource;                   // An audiosource object for the playback of music in the game
	public AudioClip[] MusicClips;                         // An Array containing the audio clip of the music in the game

	public GameObject PlayerControlsUI;                    //An object containing the UI elements of the player for Acclerator / Brake and Nitro buttons
	public GameObject wrongwayObject;                      //A game object for the wrong way UI text

	private GameObject[] AIPlayers;                        // An array containing the game objects of all AI players
	private GameObject ControlPlayer;                      // A game object for the player's car

	private float gameTime;                                // A floating point variable for stoting the game time lenght
	private float gameStartTime;                           // A floating point variable to store the start time of the game

	private int playerGamePosition;                        // An integer to store the position of the player

	[HideInInspector]
	public bool isGamePlay;                                // a boolean value to store the status of the game play
	[HideInInspector]
	public bool isPaused;                                  // a boolean value to store the status of the game pause

	private Ads _ads;                                      // A game object for the ads 

	private int selectedCar;                               // An integer representing the index value of the selected car

	[HideInInspector]
	public int playerFinalPosition;                        // An integer variable for storing the final player position
	public int driftScore;                                 // An integer variable to store the drift score
	/// <summary>
	/// This placeholder array is replaced in createAICars with one sized to the current mode.
	/// </summary>
	private AIControll[] AIControlledPlayers = new AIControll[4];	           // An array containing the AIControlls script of the AIplayers
	[HideInInspector]
	public float timeRemaining;                            // A floating point variable to store the remaining time in case of time limited races
	private float ElemTime;                                // A floating point variable for storing the elimination time in the elimination game mode

	private InGameScoring _gameScoring;                    // An object for the InGameScoring class

	private RCC_Settings RCCSettingsInstance;              // RCC_Settings class instance for setting the RCC settings/BehaviourType
	/// <summary>
	/// RCC_Settings.Instance is fetched once, on first use, and then cached.
	/// </summary>
	private RCC_Settings RCCSettings{ get { if (RCCSettingsInstance == null) RCCSettingsInstance = RCC_Settings.Instance;return RCCSettingsInstance; } }

	public Text EleminatedText;                            // An ui text to display the Eliminated text UI in the elimination Game Mode

	private int elemNumber;                                // An integer variable to count the number of elimination cycles
	private int largPos;                                   // An Integer variable to store the position value of the Largest position racer
	private int largePosIndex;                             // An integer to store the index of the Largest position racer
	public Text EleminationTimeText;                       // An ui text to show the remaining time for elimination 
	private bool playerEleminated;                         // A boolean value to store the elimination status of the player

	private CarUpgradeData _carUpgradeData;                // A CarUpgradeData class object for the player upgrade data 

	private Camera cam;                                    // The camera object of the MainCamera object

	public float TimeLimit;                                // A floating point variable for the time limit in the Pursuit and Drift Modes 
	public int VersesAICarIndex = 0;                       // An index of the Verses computer AI opponent car
	private float gameTimeLeft;                            // A floating point number for the remaining game time  
	private int randomLevel;                               // The level picked at random, an index into the level arrays such as WayPoints
	private Queue<Vector3> InstPos = new Queue<Vector3> (); // A container for the positions at which nitro objects are spawned again, oldest first

	public Text driftScoreStatusText;                      // An ui text showing the required drift score in the game over screen
	public Text driftScoreGameOverText;                    // An ui text showing the drift score in the game over screen
	public GameObject EleminatedTitle;                     // The eliminated title object in the game over screen
	private bool gameOverShown;                            // A boolean value to store whether the game over screen has been shown
	public GameObject otherPlayerStatus;                   // A game object for the status of the other players in the game over screen
	public Text PursuitRaceStatus;                         // An ui text showing the result of the pursuit

	// Use this for initialization
	void Start ()
	{

		_gameScoring = FindObjectOfType<InGameScoring> ();  // Initialising the InGameSCoring class object

		// The mode is read here, before StartGamePlay, so the RCC behavior type is set before any
		// car is spawned.
		_GameMode = PlayerPrefs.GetString ("selectGameType", "Classic"); // getting the playerprefs value of the gameMode stored

		if (_GameMode == "Drift") {
			RCCSettings.behaviorType = RCC_Settings.BehaviorType.Drift; // if the game mode is drift we set the RCC behaviourType to drift using the RCCsettings class
		} else {
			RCCSettings.behaviorType = RCC_Settings.BehaviorType.Racing;  // otherwise we set the behaviourType to this type

		}
		// If no quality level has been stored, level 2 is used.
		int selectedQuality = PlayerPrefs.GetInt ("Quality", 2); // setting the quality of the game
		QualitySettings.SetQualityLevel (selectedQuality, true);


		// There are five slots, one for each of up to four AI cars plus the player.
		GameOverTimes = new float[5];           // initialised and created a container of length 5 for storing the Game over time of all the racers
		// An empty string means no entry. refreshGameOverScreen leaves such a row's text
		// unchanged.
		GameOverPositions = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };		                 // initialised and created a container of length 5 for storing the Game over positions of all the racers

		// Races started are counted here, and races finished are counted in GameOver.
		int RaceCount = PlayerPrefs.GetInt ("racesStarted", 0);      // getting the number of races started by the player from the playerprefs
		PlayerPrefs.SetInt ("racesStarted", RaceCount + 1);          // setting the number of races started to next integer number 

		StartGamePlay ();            // A method defined for starting the game play

		placeNitroObjects ();        // A method defined for placing the nitro objects for all the waypoints

		AudioListener.volume = PlayerPrefs.GetFloat ("Volume", 1f);            // geting the initial volume from the playerprefs

		MusicAudioSource.clip = MusicClips [UnityEngine.Random.Range (0, MusicClips.Length)];   // selecting a random audio from the Music Clips of the game
		// Music plays at one third of the stored music volume. For example, a stored value of 1
		// gives 0.33.
		MusicAudioSource.volume = PlayerPrefs.GetFloat ("MusicVolume", 1f) / 3;   // getting the volume level of the Music audio source

		MusicAudioSource.Play ();                         // play the music source
		MusicAudioSource.loop = true;                     // set the loop of the Music source to true

		// Invoke runs on scaled time, so pausing during the first two seconds delays hiding the Go
		// text.
		Invoke ("DisableGo", 2f);                         // disable the Go text object after 2 seconds
		
	}

	void DisableGo ()
	{
		goText.SetActive (false);                        // Disable the Go text object after start of the race
	}

	public void eleminateRacer ()
	{
		// Elimination mode methods: It is used to get the largest position racer among all the racers and then we eleminate the larget one racer

		largPos = 0;               // initialising the integer to 0 for getting the largest position racer
		largePosIndex = 0;         // initialising it to 0 for getting the index of the largest position racer
		elemNumber++;              // Increasing the elimination number by 1 for every elimination
		print (elemNumber);        // displaying the current elimination number in the Console

		EleminationTimeText.gameObject.SetActive (false);  //Disabling the elimination time UI Object
		// After the first elimination at 30 seconds, each further elimination follows 20 seconds
		// after the previous one.
		ElemTime = Time.time + 20;                   // for a new elimination we calculate the next elimination time
		for (int i = 0; i < AIControlledPlayers.Length; i++) {
			// Only AI cars are compared here. An eliminated car holds -1, which is below any live
			// rank, so it is never chosen again.
			if (largPos < AIControlledPlayers [i].carPosition) {
				largPos = AIControlledPlayers [i].carPosition;  // we check the largest position value in the AI racer and store the info in a int
				largePosIndex = i;      // then we extract the index of the largest racer
			}
		}

		// Positions are zero-based and still count eliminated cars at their last distance, so the
		// player is last of the racers still in when behind every AI car still in. GameOver
		// clears isGamePlay, which stops LateUpdate from calling this method again.
		if (playerGamePosition > largPos) { // if the player is behind every AI racer still in it means that he has been eleminated and then we will end the game 
			playerEleminated = true;   // we will end the game by calling the GameOver method
			GameOver ();
			print ("player position GameOver");
		}

		// Two AI cars are removed, on the first and second calls. The third call ends the race.
		if (elemNumber < 3) {
			// A carPosition of -1 marks this AI car as eliminated. assignPosition checks for -1
			// and never overwrites it with a rank.
			AIControlledPlayers [largePosIndex].carPosition = -1;     // for the first eliminations we deactivate the racer previously found 
			AIControlledPlayers [largePosIndex].gameObject.SetActive (false);  // deactivate the car game object
			EleminatedText.gameObject.SetActive (true);                        // enable the Eliminated text object
			EleminatedText.text = "Player " + largePosIndex.ToString () + "  Eliminated!";     // set the UI text for eliminated player position
		} else {
			GameOver ();              // if the number of eliminations reaches 3 then end the game using the GameOver method

		}

	}


	// Update is called once per frame
	void Update ()
	{

		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (isPaused)
				resumeGame ();         // if isPaused is true then resume the game
			else 
				pauseGame ();         // if isPaused is false then pause the game
		}

	}

	void LateUpdate ()
	{
		if (isGamePlay && !isPaused) {

			// Late update is called once per frame to check all the game over condition and update the time for each Game Mode 

			if (_GameMode == "Elemination") {
				// The countdown appears only in the last 10 seconds. The int cast truncates, so
				// 9.8 seconds shows as "9".
				if ((ElemTime - Time.time) < 10f) {              // Only show the elimination time when it is less than 10 seconds
					EleminationTimeText.gameObject.SetActive (true);     // show the elimination time UI text
					EleminationTimeText.text = ((int)(ElemTime - Time.time)).ToString (); // update the elimination time by converting it in integer and then to a string
				}
				if (ElemTime < Time.time) {           // if the elimination time reached than eleminate the racer
					eleminateRacer ();                // call the eleminate racer method
				}


			}

			if (_GameMode == "Pursuit" || _GameMode == "Drift") {
				// Because TimeLimit is an absolute deadline, this is the number of seconds left.
				// At Time.time 50 with a deadline of 62 it gives 12, and the cast below shows
				// "12".
				gameTimeLeft = TimeLimit - Time.time;                    // for pusuit and drift mode calculate the time left
				gameTimeText.text = ((int)gameTimeLeft).ToString ();     // show the time left in the UI text

				if (_GameMode == "Pursuit") {                            // for pursuit mode constantly update the distance travelled in the AIControlled Class Object

					// In Pursuit, the single AI car is passed -1 every frame instead of a rank.
					AIControlledPlayers [0].changePosition (-1);
				}

				if (_GameMode == "Drift") {                            // in case of Drift we just show the drift score on the UI Drift score text
					driftScoreText.text = _gameScoring.DriftScore.ToString ();
				}

			}

			if (_GameMode == "Classic") {
				gameTime = Time.time - gameStartTime;                   // in classic we calculate the game time
				// Worked example: a gameTime of 125.37 gives 2 minutes and 5 seconds. The fraction
				// 0.37 times 100 prints as "37", so the text reads "2:5:37". Seconds are not
				// zero-padded.
				int minutes = (int)(gameTime / 60);                      // calculating the minite from the game time
				int seconds = (int)(gameTime) - (minutes * 60);          // calculating the second from the gametime
				float miliseconds = gameTime - (int)gameTime;            // calculating the miliseconds from the gametime

				gameTimeText.text = minutes.ToString () + ":" + seconds.ToString () + ":" + (miliseconds * 100).ToString ("00"); // updating the game time UI text with the acquired gameTime
			}

			if (_GameMode == "Classic" || _GameMode == "Elemination") {
				// Ranking only starts once the first AI car has reached a waypoint. Until then the
				// spawn positions stand.
				if (AIControlledPlayers [0].gotWayPoint == true) {                // if the AI player has got the waypoint we do the math for caluclation of the position
					float[] dist = new float[AIControlledPlayers.Length + 1];     // first we initialisa a floating point array for keeping the distance travelled by all the racers
					int[] raceOrder = new int[AIControlledPlayers.Length + 1];    // An array to keep the index of the racer at each place

					for (int i = 0; i < dist.Length; i++) {
						// Slots 0 to 3 hold the AI cars and slot 4 holds the player. This layout
						// relies on exactly four AI cars, which is what Classic and Elemination create.
						if (i != 4) {
							dist [i] = AIControlledPlayers [i].distanceTravelled;  // In loop we assign all the distance travlled by the AI racers into the container
						} else {
							dist [i] = ControlPlayer.GetComponent<playerSetupControlls> ().distanceTravelled; // Assigning AI players position from 0 to 3 and then the 4th will be player 
						}
					}

					for (int i = 0; i < dist.Length; i++) {
						// Each pass takes the index of the largest remaining distance and sets it
						// to -1, so raceOrder is the race order. For example, dist {5, 9, 3, 8,
						// 7} gives raceOrder {1, 3, 4, 0, 2}. When two distances are equal, IndexOf
						// returns the lower index, so that racer is ranked ahead.
						raceOrder [i] = System.Array.IndexOf (dist, Mathf.Max (dist)); // finding the largest distance travelled value from the array using IndexOf
						// -1 lies below every distance, so a picked entry is not chosen again,
						// even when a racer that has not moved yet still stands at 0.
						dist [raceOrder [i]] = -1;                                    // the distance array assigned to a particular position where the value was found will be set to -1

						assignPosition (raceOrder [i], i);         // then using the assignPosition method we update the position of the AI/player
					}


				}

			}

			if (_GameMode == "Verses") {                               // For the verses mode we just update the game time
				gameTime = Time.time - gameStartTime;                  // updating the game time
				int minutes = (int)(gameTime / 60);                    // updating the game time in minutes 
				int seconds = (int)(gameTime) - (minutes * 60);        // updating the game time in seconds
				float miliseconds = gameTime - (int)gameTime;          // updating the game time in millisecond

				gameTimeText.text = minutes.ToString () + ":" + seconds.ToString () + ":" + (miliseconds * 100).ToString ("00"); // updating the times in the UI game time text

				// different way to update the positions only for vers mode because we have only 2 racers
				if (AIControlledPlayers [0].gotWayPoint == true) {
					float AIDistance = AIControlledPlayers [0].distanceTravelled;
					float PlayerDistance = ControlPlayer.GetComponent<playerSetupControlls> ().distanceTravelled; // getting the player position from the distanceTravelled method

					if (PlayerDistance > AIDistance) {                 // if the player distance travelled is greater than the AI racer
						AIControlledPlayers [0].carPosition = 1;         // we assign the AI the second position
						AIControlledPlayers [0].changePosition (1);      // updating the position in the distanceTravelled method also
						playerGamePosition = 0;                          // assigning the player the 1st position
						// A tie in distance falls to the else branch, so the AI car is ranked
						// first.
						gamePlayPlayerPositionText.text = "POS: 1/2"; // updating the UIText position with the player position and racer count
					} else {
						AIControlledPlayers [0].carPosition = 0;          // same process takes place when the AI is in the first position and player is on the 2nd
						AIControlledPlayers [0].changePosition (0);        
						playerGamePosition = 1;
						gamePlayPlayerPositionText.text = "POS: 2/2";
					}

				}
			}

			if (_GameMode == "Pursuit") {                                                      

				// The pursuit ends either when the fleeing car's power drops below 1 or when fewer
				// than 0.1 seconds remain.
				if (AIControlledPlayers [0].carPower < 1f || gameTimeLeft < 0.1f) {       // if the car power reaches 0 or the time is end then we call the game over method
					gameTimeText.text = "0";
					GameOver ();
				}


			}

			if (_GameMode == "Drift") {                                   // for drift game mode when the time is up initate the game over method and show the score
				if (gameTimeLeft < 0.1f) {
					gameTimeText.text = "0";
					GameOver ();
				}
			}


		}
	}

	private bool showPosition = true;                              //a boolean value for showing the position UI text or not
	private int[] carTempPositions = new int[5];                   //a temp value for storing the car positions when coparing

	private void assignPosition (int carIndex, int CarPosition)    // This mehtod is used to assign position to the AI and the player
	{
		carTempPositions [carIndex] = CarPosition;

		if (_GameMode == "Verses") {

			if (carIndex == 0) {
				if (AIControlledPlayers [carIndex].carPosition != -1) {

					AIControlledPlayers [carIndex].carPosition = CarPosition;
				}
				AIControlledPlayers [carIndex].changePosition (CarPosition); // we update the position in the racer object 


			} else {
				playerGamePosition = CarPosition;
				gamePlayPlayerPositionText.text = "POS: " + (CarPosition + 1).ToString () + "/2"; // we update the UI text according to the car index and order all the UI text objects
			}
		} else if (carIndex != 4) {
			// Eliminated cars keep their -1, so only racers still in the race take a new rank.
			if (AIControlledPlayers [carIndex].carPosition != -1) {
				AIControlledPlayers [carIndex].carPosition = CarPosition;
			}
			AIControlledPlayers [carIndex].changePosition (CarPosition); // accordingly for all the modes we differenciate the AI racers and the Player Racer
		} else {
			playerGamePosition = CarPosition;                            // if car index = 4 we assign it as player

			// The rank is shown one-based, so zero-based position 0 reads "POS: 1/5".
			gamePlayPlayerPositionText.text = "POS: " + (CarPosition + 1).ToString () + "/5";      // just updating the UI text using the position of the player and the number of racers
		}
	}

	// this function is used to create the AI player and to spawn them on the game play 
	public GameObject createRandomAICars (Transform trans, bool selected, int selectedCarIndex)
	{
		return Instantiate (AICarsPrefabs [UnityEngine.Random.Range (0, AICarsPrefabs.Length)], trans.position, trans.rotation); // insantiating a random car using Instantiate method and returning it
	}

	public int NumberOfOpponents = 5;                               // the number of opponents read from the level selection
	public int DriftTargetScore = 200;                              // a target score to set for the drift mode


	//Game Mode string value for varioud game modes
	public string _GameMode = "Classic";
	private int[] playerCarUpgrades = new int[4];          // an integer array of the playerCarUpgrades containg all the current level of the upgrades of the player vehicle
	[HideInInspector]
	public int[] AIPlayersIconID = new int[]{ 99, 99, 99, 99, 99 };   // an integer array of the icon ids of the racers shown on the game over screen, 99 means no icon


	// method for starting the game play
	public void StartGamePlay ()
	{

		_gameScoring.DriftScore = 0;                     // at the initial state the score is 0
		if (GameObject.FindWithTag ("Ads").GetComponent<Ads> ()) {
			_ads = GameObject.FindWithTag ("Ads").GetComponent<Ads> ();       // finding and initialising the add object
		}

		selectedTrack = PlayerPrefs.GetInt ("selectedTrack", 1);        // picking up the playerprefs of the selected track
		_GameMode = PlayerPrefs.GetString ("selectGameType", "Classic");    // picking up the selectGameType 

		// TimeLimit is stored as an absolute Time.time deadline, not as a duration. For example, a
		// stored limit of 60 read at Time.time 2 gives 62, and LateUpdate later computes the
		// remaining time as 62 minus Time.time.
		TimeLimit = PlayerPrefs.GetFloat ("TimeLimit", TimeLimit) + Time.time;     // getting the time limit 

		NumberOfOpponents = PlayerPrefs.GetInt ("NumberOfOpponents", 5);           // getting the number of opponents limit

		DriftTargetScore = PlayerPrefs.GetInt ("DriftTargetScore", 200);           // getting the drift target score

		VersesAICarIndex = PlayerPrefs.GetInt ("VersesAICarIndex", 0);            // getting the verses AI car index

		selectedCar = PlayerPrefs.GetInt ("selectedCar", 0);                         // getting the selected car value 

		gameStartTime = Time.time;                                                   // initialising the game start time
		isGamePlay = true;                                                           // setting the game to start now

		playerCarUpgrades [0] = PlayerPrefs.GetInt ("Car" + selectedCar.ToString () + "AccUpgradeLevel", 0);     // get the acceleration upgrade level of the selected car
		playerCarUpgrades [1] = PlayerPrefs.GetInt ("Car" + selectedCar.ToString () + "SpeedUpgradeLevel", 0);   // get the top speed upgrade level of the selected car
		playerCarUpgrades [2] = PlayerPrefs.GetInt ("Car" + selectedCar.ToString () + "HandelUpgradeLevel", 0);    // get the handling upgrade level of the selected car
		playerCarUpgrades [3] = PlayerPrefs.GetInt ("Car" + selectedCar.ToString () + "NitroUpgradeLevel", 0);       // get the nitro upgrade level of the selected car

		// Range(0, 6) returns 0 to 5. This one value picks the matching entry in WayPoints,
		// RampObjects, InitialPositions and PursuitInitialPoints, so each of those arrays needs at
		// least six entries. Ramp index 6 is reserved for the circuit modes.
		randomLevel = UnityEngine.Random.Range (0, 6);                                                               // allocating a random level for the first 4 modes

		if (_GameMode == "Classic") {
			showPosition = true;                                                // first initilaise all the classic game mode modes

			WayPoints [randomLevel].SetActive (true);                           // we activate the waypoints
			RampObjects [randomLevel].SetActive (true);                         // we activate the ramp for that particular level
			createAICars (4);                                                   // we call the createAICars function with 4 opponents
			createPlayerCar (4);                                                // we call the createPlayerCar function to place the player behind the 4 opponents
			setAICars ();                                                       // call the function setAICars to set the Maximum torque and AI speed optimum

			RoadTypes [0].SetActive (true);                                     // activiating the road with other scenes   
		} else if (_GameMode == "Pursuit") {

			CircuitWaypoints.SetActive (true);                                  // for Circuit based map We have different road types

			RampObjects [6].SetActive (true);
			showPosition = false; 
			createAICars (1);               // In Pursuit the only 1 racer have to be created for the game mode so we call the createAICars with '1' as parameter
			createPlayerCar (1);            // And then points out the position we need to create the player car with the startCreateCars parameter
			RoadTypes [1].SetActive (true);
			setAICars ();



		} else if (_GameMode == "Verses") {                                      // For Verses mode we need to create a single AI player so we call the createAICars with 1 as the parameter for No of opponents needed

			WayPoints [randomLevel].SetActive (true);
			RampObjects [randomLevel].SetActive (true);
			showPosition = true; 
			createAICars (1);                         // call the createAIcars mehtod with 1 as the parameter
			createPlayerCar (1);                      // And start for creating the player from the 1st position
			RoadTypes [0].SetActive (true);
			setAICars ();
		} else if (_GameMode == "Elemination") {

			showPosition = true; 
			// The first elimination happens 30 seconds after the start. Later ones are scheduled
			// 20 seconds apart in eleminateRacer.
			ElemTime = Time.time + 30f;               // setting the elimination time for 30 seconds
			CircuitWaypoints.SetActive (true);        // activating the circuit waypoints
			RampObjects [6].SetActive (true);  
			createAICars (4);
			createPlayerCar (4);
			RoadTypes [1].SetActive (true);
			setAICars ();
		} else if (_GameMode == "Drift") {
			driftScoreText.gameObject.SetActive (true);    // activating the drift score text object
			CircuitWaypoints.SetActive (true);
			RampObjects [6].SetActive (true);
			showPosition = false; 
			Rings.SetActive (true);                       // setting the rings to true for the drift mode
			// Drift creates no AI cars. Methods that loop over AIPlayers or AIControlledPlayers
			// are not called in this mode.
			createPlayerCar(0);                           // in drift we only need to create the player car  so we call only the createPlayerCar methos with start paramter  0
			RoadTypes [1].SetActive (true);
		}


	}

	// this method is used to create the AIplayer object for n number of times as set according to Game Mode
	public void createAICars (int numberOfCars)
	{
		AIPlayers = new GameObject[numberOfCars];                // initialising and creating the array for the AIPlayers
		AIControlledPlayers = new AIControll[numberOfCars];      // initialising the array for the AIControlled player

		for (int i = 0; i < numberOfCars; i++) {
			if (_GameMode == "Classic") {
				AIPlayers [i] = createRandomAICars (InitialPositions [randomLevel].transform.GetChild (i), false, -1); // calling the createRandomAICars function to create a AI player car
			} else if (_GameMode == "Verses") {
				AIPlayers [i] = createRandomAICars (InitialPositions [randomLevel].transform.GetChild (i), true, VersesAICarIndex); // calling the createRandomAiCars function with the Game Mode as Verse with VerseAICarIndex argument to create the AI players car
			} else if (_GameMode == "Pursuit") {
				AIPlayers [i] = createRandomAICars (PursuitInitialPoints [randomLevel].transform.GetChild (i), false, -1); // calling the createRandomAICars with argumnet as selected false and carIndex as -1 to create the AI players car for Pursuit racer
			} else if (_GameMode == "Elemination") {
				AIPlayers [i] = createRandomAICars (ElemInitialPositions.transform.GetChild (i), false, -1);      // calling the createRandomCars with the argumnets as selected false and CarIndex as -1 to create the AI player car for Elimination
			} else if (_GameMode == "Drift") {
				AIPlayers [i] = createRandomAICars (CircuitInitialPositions [randomLevel].transform.GetChild (i), false, -1); // calling the createRandomCars using the functions with the argumnet as selected false and CarIndex as -1 to create the AI player car for Drift
			}

			AIPlayers [i].name = "AICar" + i.ToString ();
			AIControlledPlayers [i] = AIPlayers [i].GetComponent<AIControll> ();
			// Each AI car starts with its spawn index as its position, until the first ranking
			// pass in LateUpdate replaces it.
			AIControlledPlayers [i].changePosition (i);

			// Seeding distanceTravelled with the car's index gives every AI car a different
			// starting value. The ranking in LateUpdate therefore starts from the spawn order.
			AIControlledPlayers [i].distanceTravelled = i;                                           // updating the distance travelled and game start time for all the AI Racers
			AIControlledPlayers [i].gameStartTime = Time.time;
			AIPlayers [i].GetComponent<CarAI> ().canControl = true;                                 // we allow the racer to drive automatically
		}


	}


	// this method is used to create the Player avatar and initailise various optimization upgrades and settings for the use input for the game play
	public void createPlayerCar (int point)
	{
		Transform trans;                                                   // setting the position for the player car spwan for the first time

		if (_GameMode == "Classic" || _GameMode == "Verses") {

			// The player spawns at the child slot after the AI cars. For example, in Classic the
			// AI cars take slots 0 to 3 and the player takes slot 4.
			trans = InitialPositions [randomLevel].transform.GetChild (point); // for classic and verse we set the initial position accordint to the selected index randomLevel using InitialPosition array
		} else if (_GameMode == "Pursuit") {

			trans = PursuitInitialPoints [randomLevel].transform.GetChild (point); // for Pursuit game mode we use the PursuitInitialPoints object to retrieve the initial position of the car
		} else if (_GameMode == "Elemination") {
			trans = ElemInitialPositions.transform.GetChild (point);          // for Elimination mode we select the initial position from from the ElimitationInitiaLPositions object
		} else {

			trans = CircuitInitialPositions [randomLevel].transform.GetChild (point); // for drifting we select the initial position from from the CircuitInitialPositions object

		}

		ControlPlayer = Instantiate (carsPrefabs [selectedCar], trans.position, trans.rotation);    // instantiating the car gameObject by selecting the selected car from the carPrefabs array
		_UIButtons.CarController = ControlPlayer.GetComponent<RCC_CarControllerV3> ();                            // setting the UIButton CarController as the control player rcc carcontroller
		_carUpgradeData = ControlPlayer.GetComponent<CarUpgradeData> ();                                // initialising the _carUpgradeData class which contains all the upgrade data 

		if (_GameMode == "Pursuit") {
			// The chassis of the pursuing player car is darkened and its police lights are turned
			// on.
			ControlPlayer.GetComponent<playerSetupControlls> ().Chassis.GetComponent<MeshRenderer> ().material.SetColor ("_DiffuseColor", new Color (0.1f, 0.1f, 0.1f, 1)); // if the game mode is pursuit then we darken the chassis and set the policeLights for the pursuit player

			ControlPlayer.GetComponent<playerSetupControlls> ().policeLights.SetActive (true);
		}

		// The upgrade levels read from PlayerPrefs index directly into the car's upgrade arrays.
		// Each level must therefore stay below the length of its array.
		ControlPlayer.GetComponent<RCC_CarControllerV3> ().engineTorque = _carUpgradeData.AcclerationUpgrades [playerCarUpgrades [0]]; // using the car upgrade to set the maximum Torque for the player
		ControlPlayer.GetComponent<RCC_CarControllerV3> ().maxspeed = _carUpgradeData.TopSpeedUpgrades [playerCarUpgrades [1]];   // using the car upgrade to set the maximum speed for the player
		// Brake torque is tied to the acceleration upgrade at three times the engine torque. For
		// example, an engine torque of 1000 gives a brake torque of 3000.
		ControlPlayer.GetComponent<RCC_CarControllerV3> ().brakeTorque = _carUpgradeData.AcclerationUpgrades [playerCarUpgrades [0]] * 3; // using the car upgrade to set the maximum Torque brake for the player

		ControlPlayer.GetComponent<playerSetupControlls> ().nitroUpgrade = _carUpgradeData.NitroUpgrades [playerCarUpgrades [3]]; // using the car upgrade to set the maximum nitro for the player

		ControlPlayer.GetComponent<RCC_CarControllerV3> ().canControl = true;                      // allow player to control the player
		ControlPlayer.GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();                   // call the function to start the engine of the player

		MainCamera.GetComponent<RCC_Camera> ().enabled = true;                                     // enable the Main camera to use the player car as the target

		MainCamera.GetComponent<RCC_Camera> ().playerCar = ControlPlayer.transform;                // update the place of the car to be followed by the camera
	}

	// this function is used to set the AI cars according to the player car upgrades
	public void setAICars ()
	{
		for (int i = 0; i < AIPlayers.Length; i++) {
			// AI torque is a random 30% to 50% of the player's upgraded engine torque, rolled
			// separately for each car. For example, a player torque of 1000 gives each AI car
			// between 300 and 500.
			AIPlayers [i].GetComponent<CarAI> ().maxTorque = _carUpgradeData.AcclerationUpgrades [playerCarUpgrades [0]] * UnityEngine.Random.Range (0.3f, 0.5f); // acclereation of AI player is selected according to the player upgrade specific range

			// The AI top speed falls between 10 and 20 below the player's upgraded top speed. For
			// example, a player top speed of 200 gives an AI value between 180 and 190.
			AIPlayers [i].GetComponent<CarAI> ().topSpeed = UnityEngine.Random.Range (_carUpgradeData.TopSpeedUpgrades [playerCarUpgrades [1]] - 10, _carUpgradeData.TopSpeedUpgrades [playerCarUpgrades [1]] - 20); // Top speed of AI is also selected accordint to the player upgrade in the specified range

			AIPlayers [i].GetComponent<AIControll> ().nitroUpgrade = _carUpgradeData.NitroUpgrades [playerCarUpgrades [3]]; // for nitro we do not need ay decrese in the amount which wiill be provided to AI since it does not matter as such due to the fact that it is provided by the track itself
		}	
	}

	//this method is used the place the nitro objects at the waypoints of the tracks
	public void placeNitroObjects ()
	{
		for (int i = 0; i < WaypointsContainerNitro.transform.childCount; i++) {
			Vector3 position = WaypointsContainerNitro.transform.GetChild (i).position;   // for every waypoint the position is calculated
			// Range(0, 10) on ints returns 0 to 9, and only 9 passes this test. Each nitro
			// waypoint therefore gets a pickup about one time in ten.
			if (UnityEngine.Random.Range (0, 10) > 8) {
				Instantiate (nitroPrefab, new Vector3 (position.x, position.y + 1.24f, position.z), nitroPrefab.transform.rotation);  // a nitro object is placed 
			}
		}
	}

	// this function is used for spawning the nitro objects again after they are triggered
	public void regenerateNitro (Vector3 position)
	{

		InstPos.Enqueue (position);                 // using the previous values of the nitro point
		// Each position waits in InstPos, in the order the calls fire. The nitro pickup reappears
		// 3 seconds after this call.
		Invoke ("instantiateNitro", 3f);

	}

	// this function is used to place the nitro object calle by the regeneratiNitro method
	public void instantiateNitro ()
	{
		Instantiate (nitroPrefab, InstPos.Dequeue (), nitroPrefab.transform.rotation);                       // nitro is spawned at the new positiion
	}

	public void GameOver ()
	{									
		// isGamePlay guards the whole method, so the rewards and race counters are applied only
		// once even if GameOver is called again in the same race.
		if (isGamePlay) {
			_gameScoring.UpdateResultScreen ();                     //updating the result screen using the _gameScoring methods
			_ads.showInterstitial ();                               // showing the ads
			gameOverShown = true; 
			PlayerControlsUI.SetActive (false);                    // disabling all the player controls and UI elements like nitro buttons
			int RaceCount = PlayerPrefs.GetInt ("racesFinished", 0);
			PlayerPrefs.SetInt ("racesFinished", RaceCount + 1); // increasing the count of the number of races completed by the player

			// Clearing this flag also stops LateUpdate from running any further mode checks.
			isGamePlay = false; // ending the game
			gameOverScreen.SetActive (true); // enabling the game over screen

			playerIconImage.sprite = playerIconSprites [PlayerPrefs.GetInt ("playerIconID", 0)];                 // showing the player UI im age using the player icon sprites
			_gameScoring.PlayerIcon.sprite = playerIconSprites [PlayerPrefs.GetInt ("playerIconID", 0)];         // showing the game over icon on the In GameScoring method UI Image object

			playerNameText.text = PlayerPrefs.GetString ("playerName", "You");                                   // showing the player name
			_gameScoring.PlayerName.text = PlayerPrefs.GetString ("playerName", "You");                          // showing th eplayer name in the in game scoring class objext

			// If no balance has been stored yet, the player starts with 300 cash.
			int cash = PlayerPrefs.GetInt ("cash", 300);                                                        // showing the cash earns and setting the cash to the player prefs
			int totalCash = PlayerPrefs.GetInt ("totalCashEarned", 0);

			if (_GameMode == "Classic" || _GameMode == "Verses") {
				playerPositionImage.sprite = positionSprites [playerGamePosition];                                         //showing the current player position and the calculated player stars
				_gameScoring.PositionSprite.sprite = positionSprites [playerGamePosition];
				// The player's icon is placed in the result row that matches their finishing
				// position.
				AIPlayerIconImages [playerGamePosition].sprite = playerIconSprites [PlayerPrefs.GetInt ("playerIconID", 0)]; // setting the AI icon to the player icon for the UI representation of the end game
				switch (playerGamePosition) {
				case 0:
					PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 5); // setting the stars and cash depnding on the player position
					setGameOverStars (5);           // setting the game over UI stars
					// The cash reward is the base amount for the position plus the stunt cash
					// earned in this race. The same sum is written to the balance, both UI texts
					// and the lifetime total.
					PlayerPrefs.SetInt ("cash", cash + 500 + _gameScoring.StuntsCash);  // setting the cash using the player prefs
					CashAward.text = (500 + _gameScoring.StuntsCash).ToString ();   // setting the UI text accordingly
					_gameScoring.CashReward.text = (500 + _gameScoring.StuntsCash).ToString ();  // setting the UI text for the in game scroring cash reward text
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 500 + _gameScoring.StuntsCash); // setting the total cash earned
					int racesWon = PlayerPrefs.GetInt ("racesWon", 0);  // increasing the races won count by 1
					PlayerPrefs.SetInt ("racesWon", racesWon + 1);
					break;
				case 1:
					// The stored star count for a track is only ever raised here. A worse finish
					// still pays cash but keeps the better star record.
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 4) // if the stored stars are already 4 or more we don't lower them, we simply award cash   
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 4);
					setGameOverStars (4);
					PlayerPrefs.SetInt ("cash", cash + 400 + _gameScoring.StuntsCash);
					CashAward.text = (400 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (400 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 400 + _gameScoring.StuntsCash);
					break;
				case 2:
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 3)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 3);
					setGameOverStars (3);
					PlayerPrefs.SetInt ("cash", cash + 300 + _gameScoring.StuntsCash);
					CashAward.text = (300 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (300 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 300 + _gameScoring.StuntsCash);
					break;
				case 3:
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 2)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 2); // we can see all the different stars and cash assigned accordingly
					setGameOverStars (2);
					PlayerPrefs.SetInt ("cash", cash + 200 + _gameScoring.StuntsCash);
					CashAward.text = (200 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (200 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 200 + _gameScoring.StuntsCash);
					break;
				case 4:
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 1)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 1);
					setGameOverStars (1);
					PlayerPrefs.SetInt ("cash", cash + 100 + _gameScoring.StuntsCash);
					CashAward.text = (100 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (100 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 100 + _gameScoring.StuntsCash);
					break;
				}
			}
			// For elemination we do set the position in the function
			if (_GameMode == "Elemination") {
				playerPositionImage.sprite = positionSprites [playerGamePosition];
				_gameScoring.PositionSprite.sprite = positionSprites [playerGamePosition];
				AIPlayerIconImages [playerGamePosition].sprite = playerIconSprites [PlayerPrefs.GetInt ("playerIconID", 0)];
				switch (playerGamePosition) {
				case 0:
					otherPlayerStatus.SetActive (false);                        // setting the other player UI text to false
					EleminatedTitle.SetActive (false);                          // disabling the elimination title
					ControlPlayer.GetComponent<playerSetupControlls> ().endRace ();    // calling the end race funcion
					PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 5); // setting the game stars and cash
					setGameOverStars (5);
					PlayerPrefs.SetInt ("cash", cash + 500 + _gameScoring.StuntsCash);
					CashAward.text = (500 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (500 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 500 + _gameScoring.StuntsCash);
					int racesWon = PlayerPrefs.GetInt ("racesWon", 0);
					PlayerPrefs.SetInt ("racesWon", racesWon + 1);
					break;
				case 1:
					otherPlayerStatus.SetActive (false);
					EleminatedTitle.SetActive (true);
					ControlPlayer.GetComponent<playerSetupControlls> ().endRace ();
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 4)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 4);
					setGameOverStars (4);
					PlayerPrefs.SetInt ("cash", cash + 400 + _gameScoring.StuntsCash);
					CashAward.text = (400 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (400 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 400 + _gameScoring.StuntsCash);
					break;
				case 2:                                                        // for the other positions we show the eliminated title
					otherPlayerStatus.SetActive (false);
					EleminatedTitle.SetActive (true);
					ControlPlayer.GetComponent<playerSetupControlls> ().endRace ();
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 3)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 3);
					setGameOverStars (3);
					PlayerPrefs.SetInt ("cash", cash + 300 + _gameScoring.StuntsCash);
					CashAward.text = (300 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (300 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 300 + _gameScoring.StuntsCash);
					break;
				case 3:
					otherPlayerStatus.SetActive (false);
					EleminatedTitle.SetActive (true);
					ControlPlayer.GetComponent<playerSetupControlls> ().endRace ();
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 2)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 2);
					setGameOverStars (2);
					PlayerPrefs.SetInt ("cash", cash + 200 + _gameScoring.StuntsCash);
					CashAward.text = (200 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (200 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 200 + _gameScoring.StuntsCash);
					break;
				case 4:
					otherPlayerStatus.SetActive (false);
					EleminatedTitle.SetActive (true);
					ControlPlayer.GetComponent<playerSetupControlls> ().endRace ();
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 1)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 1);
					setGameOverStars (1);
					PlayerPrefs.SetInt ("cash", cash + 100 + _gameScoring.StuntsCash);
					CashAward.text = (100 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (100 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 100 + _gameScoring.StuntsCash);
					break;
				}
			}

			if (_GameMode == "Pursuit") {
				// Pursuit and Drift have no finishing order, so the position image is hidden and
				// the position sprite is made fully transparent.
				playerPositionImage.gameObject.SetActive (false);                                   // for pursuit we dissable the player nad the AI racer position in the game over screen
				_gameScoring.PositionSprite.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				PursuitRaceStatus.gameObject.SetActive (true);                                      // activate the pursuit text to show whether the player was able to stop the racer or the racer has escaped the player pursuit
				otherPlayerStatus.SetActive (false);
				if (AIControlledPlayers [0].carPower < 1f) {                                     // if the carPower goes to 0 the racer has been stopped by the player
					PursuitRaceStatus.text = "Racer Stopped!";

					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 5)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 5);
					setGameOverStars (5);
					PlayerPrefs.SetInt ("cash", cash + 500 + _gameScoring.StuntsCash);
					CashAward.text = (500 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (500 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 500 + _gameScoring.StuntsCash);

				} else {                                                                               // otherwise the racer has escaped the player and show the cash rewards and the star and the pursuit failed text 
					PursuitRaceStatus.text = "Racer Escaped! \nPursuit Failed!";
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 2)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 2);
					setGameOverStars (2);
					PlayerPrefs.SetInt ("cash", cash + 150 + _gameScoring.StuntsCash);
					CashAward.text = (150 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (150 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 150 + _gameScoring.StuntsCash);
				}
				ControlPlayer.GetComponent<playerSetupControlls> ().endRace ();
			}


			if (_GameMode == "Drift") {
				playerPositionImage.gameObject.SetActive (false);
				_gameScoring.PositionSprite.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);

				driftScoreGameOverText.gameObject.SetActive (true);                     // activiting the drit score in game over mode
				driftScoreStatusText.gameObject.SetActive (true);
				otherPlayerStatus.SetActive (false);
				driftScoreStatusText.text = "Minimum Required Score: " + DriftTargetScore.ToString () + "\nYour Score:";     // showing the drift target score
				driftScoreGameOverText.text = _gameScoring.DriftScore.ToString ();                                      // showing the drift score from the inGameSCoring class in its UI Text

				// The score must be strictly greater than the target. A score equal to
				// DriftTargetScore falls through to the lower branch.
				if (_gameScoring.DriftScore > DriftTargetScore) {

					// A drift win always stores 5 stars, whatever was stored before.
					PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 5);

					setGameOverStars (5);
					PlayerPrefs.SetInt ("cash", cash + 700 + _gameScoring.StuntsCash);
					CashAward.text = (700 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (700 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 700 + _gameScoring.StuntsCash);
				} else {
					if (PlayerPrefs.GetInt ("Level"+selectedTrack.ToString () + "Stars", 0) < 2)
						PlayerPrefs.SetInt ("Level"+selectedTrack.ToString () + "Stars", 2);
					setGameOverStars (2);
					PlayerPrefs.SetInt ("cash", cash + 200 + _gameScoring.StuntsCash);
					CashAward.text = (200 + _gameScoring.StuntsCash).ToString ();
					_gameScoring.CashReward.text = (200 + _gameScoring.StuntsCash).ToString ();
					PlayerPrefs.SetInt ("totalCashEarned", totalCash + 200 + _gameScoring.StuntsCash);
				}
				ControlPlayer.GetComponent<playerSetupControlls> ().endRace ();

			}


			refreshGameOverScreen ();                                                       // refreshing game over screen

			// showing the time using the gameTime and converting it to minutes:seconds:miliseconds format
			gameTime = Time.time - gameStartTime;
			int minutes = (int)(gameTime / 60);
			int seconds = (int)(gameTime) - (minutes * 60);
			float miliseconds = gameTime - (int)gameTime;
			playerTimeText.text = minutes.ToString () + ":" + seconds.ToString () + ":" + (miliseconds * 100).ToString ("00");
			_gameScoring.RaceTime.text = minutes.ToString () + ":" + seconds.ToString () + ":" + (miliseconds * 100).ToString ("00");


		}
	}

	// method is used to refresh the game over by showing the position of the AI player and its associated object
	public void refreshGameOverScreen ()
	{
		for (int i = 0; i < AIPlayerNameTexts.Length; i++) {
			// Rows whose entries were never filled keep their existing text.
			if (GameOverPositions [i] != string.Empty) {
				AIPlayerNameTexts [i].text = GameOverPositions [i];           // showing the names of all the racer
			}

			// 99 means no icon, so the sprite for that row is left as it is.
			if (AIPlayersIconID [i] != 99) {
				AIPlayerIconImages [i].sprite = playerIconSprites [AIPlayersIconID [i]];     // showing the iconss of the AI and player
			}

			// A time of 0 means no finish time was recorded for that racer, so the time text is
			// left blank.
			if (GameOverTimes [i] != 0) {
				float gameTime = GameOverTimes [i];
				int minutes = (int)(gameTime / 60);                                     // calculating the time again and showing it to the UI times
				int seconds = (int)(gameTime) - (minutes * 60);
				float miliseconds = gameTime - (int)gameTime;
				AIPlayerTimeTexts [i].text = minutes.ToString () + ":" + seconds.ToString () + ":" + (miliseconds * 100).ToString ("00");
			}
		}
	}

	// this simple method is used to set the game stars
	private void setGameOverStars (int numberOfStars)
	{
		// Only the first numberOfStars stars are lit. The rest keep whatever color they already
		// had.
		for (int i = 0; i < numberOfStars; i++) {
			playerStars [i].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		}
	}

	//for pausing the game
	public void pauseGame ()
	{
		isPaused = true;
		// With timeScale at 0, Time.time stops advancing, so the race timers, countdowns and
		// deadlines all freeze while the game is paused.
		Time.timeScale = 0;
		pauseScreen.SetActive (true);
	}

	//for resuming the game
	public void resumeGame ()
	{
		isPaused = false;
		Time.timeScale = 1;
		pauseScreen.SetActive (false);
	}

	//for restarting  the game
	public void restartGame ()
	{
		loadingScreen.SetActive (true);
		isPaused = false;
		// timeScale carries over into the next scene, so it is reset before loading. Otherwise a
		// restart from the pause screen would start frozen.
		Time.timeScale = 1;
		loadingScreen.SetActive (true);
		if (!gameOverShown) {
			_ads.showInterstitial ();
		}

		// Reloading the active scene runs Start again, which increments the races-started count
		// again.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);   // for restarting the game we just load the currently active scene
	}

	//for going to the main menu

	public void backToMenu ()	
	{
		isPaused = false;
		// timeScale is reset before leaving the scene for the same reason: the value persists
		// across scene loads.
		Time.timeScale = 1;
		loadingScreen.SetActive (true);
		if (!gameOverShown) {
			_ads.showInterstitial ();
		}	
		
		loadingScreen.SetActive (true);
		// Scene index 0 is loaded.
		SceneManager.LoadScene (0);                                    // we again load the first index scene i.e the MainMenu to go to the main menu
	}

	//we also have a third option like to continue to level selection

	public void continueToLevelSelection ()
	{
		isPaused = false;
		Time.timeScale = 1;
		
		// This flag is stored before scene 0 loads, so that scene can go straight to level
		// selection.
		PlayerPrefs.SetInt ("ContinueToLevelSelection", 1);
		loadingScreen.SetActive (true);
		if (!gameOverShown) {
			_ads.showInterstitial ();
		}
		loadingScreen.SetActive (true);
		SceneManager.LoadScene (0);             // to go to the level selection we just set a playerPref and then load the first scene
	}
}
