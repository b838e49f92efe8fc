/*
 * Drives the main menu scene from saved PlayerPrefs values. On Awake it loads progress into the
 * UI, finds or spawns a persistent ads object, and rolls the saved race car into view. Every
 * screen change goes through ChangeScreenTo, which hides all of Screens, shows one entry by fixed
 * index, and records currentScreen so Escape in Update can step back. Garage browsing, upgrade and
 * car purchases, paint, volume and control settings write to PlayerPrefs and then refresh the cash
 * labels, stat sliders and upgrade buttons from the stored values. gurageSelectedCar is the car
 * shown in the garage, while the "selectedCar" key holds the car chosen for racing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenus : MonoBehaviour {

	#region Variables
	[Space(12)]
	[Header("Required UI Elements")]
	public Image[] GarageDetailsSliders;
	public Image[] UpgradeDetailsSliders;
	public Button[] AcclerationUpgradeButtons;
	public Button[] TopSpeedUpgradeButtons;
	public Button[] HandelingUpgradeButtons;
	public Button[] NitroUpgradeButtons;
	public Text[] AvailableCash;
	public Text PlayerStars;
	public GameObject popup;
	public Text popupMessageText;
	public Image[] playerIconImage;
	public Sprite[] playerIconSprites;
	public Scrollbar StagesScrollbar;
	public Text SeasonText;
	public Image[] scrollbarDots;
	public Image[] controlButtons;
	public GameObject[] SelectBuyButtons;
	public Button upgradeButton;
	public Button carPaintButton;
	public Text playerNameTextInStatus;
	
	[Space(12)]
	[Header("Screens and GameObjects")]
	public GameObject[] carModels;
	public GameObject StillCam;
	public GameObject rotatingCam;
	public Color[] carPaintColors;
	public Material[] CarBodyMaterials;
	public int numberOfLevels;
	public GameObject[] Screens;
	
	[Space(12)]
	[Header("Other Objects")]
	public GameObject AdsPrefab;
	public AudioSource MusicAudioSource;
	public Sprite[] controlButtonsSprites;

	[HideInInspector] public int starsPlayerHas;
	
	int currentSelectedCar;
	float masterVolume, sfxVolume, musicVolume;
	/// <summary>
	/// Index into carModels of the car shown in the garage. Purchases, upgrades and paint apply to
	/// it. It becomes the race car only when selectCar saves it.
	/// </summary>
	int gurageSelectedCar;
	bool isPreviewing = true;
	int selectedUpdate;
	/// <summary>
	/// Key suffix that buyCarUpdate appends to "Car&lt;index&gt;". updateCarData reads the suffixes
	/// "AccUpgradeLevel", "SpeedUpgradeLevel", "HandelUpgradeLevel" and "NitroUpgradeLevel". The
	/// value set through SetUpgradeMode must match one of these for the sliders to show a purchase.
	/// </summary>
	string upgradeMode = "AccUpgradeLevel";
	int[,,] carsUpdateLevels = new int[6, 4, 3]; // 1 Car index 2 Update Index 3 update level index
	int[] carColors;
	int[] carPaints = new int[6];
	Ads _ads;
	string currentScreen;
	/// <summary>
	/// Gate for gurageNextBackCar. Each accepted press clears it, and enableNext sets it again
	/// three seconds later, which matches the three-second car tweens.
	/// </summary>
	bool isNextEnable = true;
	static Dictionary<string, int> cp;

	[Header("Player Status")]
	public Text[] playerStatus;
	float totalTimePlayed;
	int racesStarted, racesFinished, racesWon, totalCashEarned, upgradePurchased;

	GameObject currentCar;
	int carIndex;
	GameObject previousCar;
	int currentCarPrice;

	[Header("Loading Screens")]
	public GameObject[] loadingScreens;

    #endregion

    void Awake() {
		// loadValues must run first because it assigns _ads. ChangeScreenTo("StageSelection")
		// inside continueToLevelSelection calls destroyNativeAd on that object.
		loadValues();
		currentScreen = "Main";
		continueToLevelSelection();
		MusicAudioSource.volume = PlayerPrefs.GetFloat("MusicVolume", 1);

		// ControlType 0 shows the first control icon and any other value shows the second.
		// changeControls applies the same rule.
		if (PlayerPrefs.GetInt("ControlType", 0) == 0) {
			controlButtons[0].gameObject.SetActive(true);
			controlButtons[1].gameObject.SetActive(false);
		} else {
			controlButtons[0].gameObject.SetActive(false);
			controlButtons[1].gameObject.SetActive(true);
		}
	}

	void continueToLevelSelection() {
		// One-shot flag. When it is 1 on load, the menu opens straight on stage selection and the
		// flag is reset to 0, so the next load starts on Main.
		if (PlayerPrefs.GetInt("ContinueToLevelSelection", 0) == 1) {
			PlayerPrefs.SetInt("ContinueToLevelSelection", 0);
			currentScreen = "StageSelection";
			ChangeScreenTo("StageSelection");
		}
	}

	/// <summary>
	/// Changes only the name that Escape handling reads; which screen is visible stays the same.
	/// </summary>
	public void changeScreenName(string screenName) {
		currentScreen = screenName;
	}

	void LateUpdate() {
	}

	/// <summary>
	/// Escape goes back one level; on "Main" it opens the quit popup. Screens not listed ignore
	/// Escape.
	/// </summary>
	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (currentScreen == "Main") {
				ChangeScreenTo("Popup");
			} else if (currentScreen == "Garage") {
				ChangeScreenTo("Main");
			} else if (currentScreen == "Upgrade") {
				ChangeScreenTo("Garage");
			} else if (currentScreen == "Paint") {
				ChangeScreenTo("Garage");
			} else if (currentScreen == "Settings") {
				ChangeScreenTo("Main");
			} else if (currentScreen == "StageSelection") {
				ChangeScreenTo("Garage");
			} else if (currentScreen == "PlayerStatus") {
				ChangeScreenTo("Main");
			} else if (currentScreen == "PreviewWindow") {
				// The preview uses the rotating camera, so the still camera is restored before
				// returning to Main.
				rotatingCam.SetActive(false);
				StillCam.SetActive(true);
				ChangeScreenTo("Main");
			}
		}
	}
	
	//Applicaion Quit methods
	public void quit() {
		Application.Quit();
	}
	
	/// <summary>
	/// Each case hides every entry of Screens and then shows one fixed index: Main 0, Garage 1,
	/// Upgrade 2, Paint 3, Settings 4, StageSelection 5, PlayerStatus 6, Popup 7, PreviewWindow 8.
	/// Screens therefore needs nine entries in that order. An unknown name still updates
	/// currentScreen but leaves visibility unchanged.
	/// </summary>
	public void ChangeScreenTo(string scrName) {
		currentScreen = scrName;
		switch (scrName) {
			case "Main":
				for (int i = 0; i < Screens.Length ; i++) {
					Screens[i].SetActive(false);
				}
				Screens[0].SetActive(true);
				break;
			case "Garage":
				for (int i = 0; i < Screens.Length; i++) {
					Screens[i].SetActive(false);
				}
				Screens[1].SetActive(true);
				// The native ad is shown on entering the garage. Stage selection and loadLevel
				// remove it.
				_ads.showNativeAd();
				break;
			case "Upgrade":
				for (int i = 0; i < Screens.Length; i++) {
					Screens[i].SetActive(false);
				}
				Screens[2].SetActive(true);
				break;
			case "Paint":
				for (int i = 0; i < Screens.Length; i++) {
					Screens[i].SetActive(false);
				}
				Screens[3].SetActive(true);
				break;
			case "Settings":
				for (int i = 0; i < Screens.Length; i++) {
					Screens[i].SetActive(false);
				}
				Screens[4].SetActive(true);
				break;
			case "StageSelection":
				for (int i = 0; i < Screens.Length; i++) {
					Screens[i].SetActive(false);
				}
				Screens[5].SetActive(true);
				_ads.destroyNativeAd();
				break;
			case "PlayerStatus":
				for (int i = 0; i < Screens.Length; i++) {
					Screens[i].SetActive(false);
				}
				Screens[6].SetActive(true);
				break;
			case "Popup":
				for (int i = 0; i < Screens.Length; i++) {
					Screens[i].SetActive(false);
				}
				Screens[7].SetActive(true);
				break;
			case "PreviewWindow":
				for (int i = 0; i < Screens.Length; i++) {
					Screens[i].SetActive(false);
				}
				Screens[8].SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Activates the model at currentSelectedCar and tweens the saved race car to z = 0 over three
	/// seconds. It also spins each of the first four children of that car's child 1 toward x =
	/// 5000. Every car model therefore needs a child at index 1 with at least four children.
	/// </summary>
	public void setCars() {
		carModels[currentSelectedCar].SetActive(true);
		currentCar = carModels[PlayerPrefs.GetInt("selectedCar", 0)];
		carIndex = PlayerPrefs.GetInt("currentCar", 0);

		iTween.MoveTo(currentCar, iTween.Hash("z", 0, "time", 3f, "easetype", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none));
		for (int i = 0; i < 4; i++) {
			iTween.RotateTo(currentCar.transform.GetChild(1).transform.GetChild(i).gameObject, iTween.Hash("x", 5000f, "time", 3.02f, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// The cash amount appears on several screens, so every label receives the same value.
	/// </summary>
	public void updateCash(int cashValue) {
		for (int i = 0; i < AvailableCash.Length; i++) {
			AvailableCash[i].text = cashValue.ToString();
		}
	}

	/// <summary>
	/// Reuses the object tagged "Ads" if one already exists; otherwise it spawns one from AdsPrefab
	/// and keeps it across scene loads. In both cases the ads object is given a reference back to
	/// this menu.
	/// </summary>
	public void loadValues() {
		if (!GameObject.FindWithTag("Ads")) {
			GameObject ads = Instantiate(AdsPrefab);
			DontDestroyOnLoad(ads);
			_ads = ads.GetComponent<Ads>();
			_ads._mainMenu = GetComponent<MainMenus>();
		} else {
			_ads = GameObject.FindWithTag("Ads").GetComponent<Ads>();
			_ads._mainMenu = GetComponent<MainMenus>();
		}
		
		playerNameTextInStatus.text = PlayerPrefs.GetString("playerName", "player name");

		// Both the garage view and the current selection start at the saved race car.
		gurageSelectedCar = currentSelectedCar = PlayerPrefs.GetInt("selectedCar", 0);
		setCars();
		masterVolume = PlayerPrefs.GetFloat("masterVolume", 1);
		sfxVolume = PlayerPrefs.GetFloat("SFXVolume", 1);
		AudioListener.volume = sfxVolume;
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);
		// Cash defaults to 300 when nothing is saved. Every read of "cash" in this class uses the
		// same default.
		updateCash(PlayerPrefs.GetInt("cash", 300));

		starsPlayerHas = 0;
		// Stars are the sum of "Level<i>Stars" for i from 0 to numberOfLevels - 1. For example,
		// three levels holding 3, 2 and 0 give 5.
		for (int i = 0; i < numberOfLevels ; i++) {
			starsPlayerHas += PlayerPrefs.GetInt("Level" + i.ToString() + "Stars", 0);
		}
		PlayerStars.text = starsPlayerHas.ToString();
		updateCarData(currentSelectedCar);
		loadCarPaints();

		for (int i = 0; i < playerIconImage.Length; i++) {
			playerIconImage[i].sprite = playerIconSprites[PlayerPrefs.GetInt("playerIconID", 0)];
		}
		//Player Status
		updateGameTime();
		// playerStatus slots are 0 time played, 1 races started, 2 races finished, 3 races won, 4
		// stars, 5 cash earned and 6 upgrades bought, so the array needs seven entries.
		racesStarted = PlayerPrefs.GetInt("racesStarted", 0);
		playerStatus[1].text = racesStarted.ToString();
		racesFinished = PlayerPrefs.GetInt("racesFinished", 0);
		playerStatus[2].text = racesFinished.ToString();
		racesWon = PlayerPrefs.GetInt("racesWon", 0);
		playerStatus[3].text = racesWon.ToString();
		totalCashEarned = PlayerPrefs.GetInt("totalCashEarned", 0);
		playerStatus[5].text = totalCashEarned.ToString();
		playerStatus[4].text = starsPlayerHas.ToString();
		upgradePurchased = PlayerPrefs.GetInt("upgradePurchased", 0);
		playerStatus[6].text = upgradePurchased.ToString();
	}

	/// <summary>
	/// totalTimePlayed is in seconds. Hours are truncated, and minutes are total minutes minus
	/// whole hours times 60. For 5000 seconds, hours is 1.38, shown as 1, and mins is 83.33 - 60 =
	/// 23.33, shown as 23.
	/// </summary>
	public void updateGameTime() {
		totalTimePlayed = PlayerPrefs.GetFloat("totalTimePlayed", 0);
		float hours = totalTimePlayed / 3600;
		float mins = (totalTimePlayed / 60) - ((int)hours * 60);
		playerStatus[0].text = ((int)hours).ToString() + "   Hours     " + ((int)mins).ToString("0") + "   Mins";
	}
	
	public void selectUpdateButton(int updateIndex) {
		selectedUpdate = updateIndex;
	}
	
	public void SetUpgradeMode(string setupgradeMode) {
		upgradeMode = setupgradeMode;
	}
	
	/// <summary>
	/// Level 1 costs 2000, level 2 costs 5000 and level 3 costs 10000; any other level costs 2000.
	/// Cash must be strictly greater than the price, so a level-1 upgrade is refused with exactly
	/// 2000 cash.
	/// </summary>
	public void buyCarUpdate(int updateLevel) {
		int price = 2000;
		if (updateLevel == 1) {
			price = 2000;
		} else if (updateLevel == 2) {
			price = 5000;
		} else if (updateLevel == 3) {
			price = 10000;
		}
		int cash = PlayerPrefs.GetInt("cash", 300);
		if (cash > price) {
			PlayerPrefs.SetInt("cash", cash - price);
			// The bought level overwrites the stored one under a key such as "Car2AccUpgradeLevel"
			// = 3. Levels are replaced, not added together.
			PlayerPrefs.SetInt("Car" + gurageSelectedCar.ToString() + upgradeMode, updateLevel);
			showPopup("Item purchased and installed.");
			updateCash(PlayerPrefs.GetInt("cash", 300));
			int upgradeCount = PlayerPrefs.GetInt("upgradePurchased", 0);
			PlayerPrefs.SetInt("upgradePurchased", upgradeCount + 1);
			
			// Re-reads the stored levels so the sliders and buttons show the new level right away.
			updateCarData(gurageSelectedCar);
		} else {
			showPopup("Can not buy, insufficient Cash, please win races or watch reward video to earn cash.");
		}
	}
	
	/// <summary>
	/// Each slider's fill is the car's value at its saved level divided by a fixed maximum. For
	/// example, a top speed of 240 fills 240 / 320 = 0.75. The same fill is copied to the garage
	/// sliders. Saved levels index directly into the car's upgrade arrays and the button arrays, so
	/// every storable level needs an entry in both.
	/// </summary>
	public void updateCarData(int carIndex) {
		float maxAcceleration = 13000;
		float maxTopSpeed = 320;
		float maxHandling = 1;
		float maxNitro = 22;
		
		CarUpgradeData car = carModels[carIndex].GetComponent<CarUpgradeData>();
		
		int CarAccUpgradeLevel = PlayerPrefs.GetInt("Car" + carIndex.ToString() + "AccUpgradeLevel", 0);
		UpgradeDetailsSliders[0].fillAmount = car.AcclerationUpgrades[CarAccUpgradeLevel] / maxAcceleration;
		GarageDetailsSliders[0].fillAmount = UpgradeDetailsSliders[0].fillAmount;
		deactiveGameObects(AcclerationUpgradeButtons, CarAccUpgradeLevel);

		int CarSpeedUpgradeLevel = PlayerPrefs.GetInt("Car" + carIndex.ToString() + "SpeedUpgradeLevel", 0);
		UpgradeDetailsSliders[1].fillAmount = car.TopSpeedUpgrades[CarSpeedUpgradeLevel] / maxTopSpeed;
		GarageDetailsSliders[1].fillAmount = UpgradeDetailsSliders[1].fillAmount;
		deactiveGameObects(TopSpeedUpgradeButtons, CarSpeedUpgradeLevel);

		int CarHandelUpgradeLevel = PlayerPrefs.GetInt("Car" + carIndex.ToString() + "HandelUpgradeLevel", 0);
		UpgradeDetailsSliders[2].fillAmount = car.HandlingUpgrades[CarHandelUpgradeLevel] / maxHandling;
		GarageDetailsSliders[2].fillAmount = UpgradeDetailsSliders[2].fillAmount;
		deactiveGameObects(HandelingUpgradeButtons, CarHandelUpgradeLevel);

		int CarNitroUpgradeLevel = PlayerPrefs.GetInt("Car" + carIndex.ToString() + "NitroUpgradeLevel", 0);
		UpgradeDetailsSliders[3].fillAmount = car.NitroUpgrades[CarNitroUpgradeLevel] / maxNitro;
		GarageDetailsSliders[3].fillAmount = UpgradeDetailsSliders[3].fillAmount;
		deactiveGameObects(NitroUpgradeButtons, CarNitroUpgradeLevel);
	}
	
	/// <summary>
	/// Hides every button and then shows the one at activeIndex, leaving exactly one visible.
	/// </summary>
	void deactiveGameObects(Button[] arr, int activeIndex) {
		for (int i = 0; i < arr.Length; i++) {
			arr[i].gameObject.SetActive(false);
		}
		arr[activeIndex].gameObject.SetActive(true);
	}
	
	public void showPopup(string messageText) {
		popup.SetActive(true);
		popupMessageText.text = messageText;
	}
	
	/// <summary>
	/// Saves the paint index for the garage car under the lowercase "car&lt;index&gt;paint" key.
	/// The colour is set both as the material colour and as its "_DiffuseColor" property.
	/// </summary>
	public void ChangeCarPaint(int paintIndex) {
		PlayerPrefs.SetInt("car" + gurageSelectedCar.ToString() + "paint", paintIndex);
		carModels[gurageSelectedCar].GetComponent<CarUpgradeData>().BodyMaterial.color = carPaintColors[paintIndex];
		carModels[gurageSelectedCar].GetComponent<CarUpgradeData>().BodyMaterial.SetColor("_DiffuseColor", carPaintColors[paintIndex]);
	}
	
	/// <summary>
	/// -1 marks a car with no saved paint, and that car's material is left as it is. carPaints has
	/// six slots, so carModels needs at least six entries.
	/// </summary>
	public void loadCarPaints() {
		for (int i = 0 ; i < carPaints.Length ; i++) {
			carPaints[i] = PlayerPrefs.GetInt("car" + i.ToString() + "paint", -1);
			if (carPaints[i] != -1) {
				carModels[i].GetComponent<CarUpgradeData>().BodyMaterial.color = carPaintColors[carPaints[i]];
				carModels[i].GetComponent<CarUpgradeData>().BodyMaterial.SetColor("_DiffuseColor", carPaintColors[carPaints[i]]);
			}
		}
	}
	
	/// <summary>
	/// Moves the car to z = -55 first, so the three-second tween brings it in to z = 0 from behind
	/// the view while its four child-1 children spin.
	/// </summary>
	public void moveInCar(GameObject car) {
		car.SetActive(true);

		Vector3 pos = car.transform.position;
		pos.z = -55f;
		car.transform.position = pos;
		
		for (int i = 0; i < 4; i++) {
			iTween.RotateTo(car.transform.GetChild(1).transform.GetChild(i).gameObject, iTween.Hash("x", 5000f, "time", 3f, "easetype", iTween.EaseType.easeOutBack));
		}

		iTween.MoveTo(car, iTween.Hash("z", 0, "time", 3, "easetype", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none));
	}
	
	/// <summary>
	/// Stores the car in previousCar. When its tween to z = 20 completes, iTween calls disableCar
	/// on this GameObject, which hides that car.
	/// </summary>
	public void moveOutCar(GameObject car, GameObject currentCar) {
		previousCar = car;
		for (int i = 0; i < 4; i++) {
			iTween.RotateTo(car.transform.GetChild(1).transform.GetChild(i).gameObject, iTween.Hash("x", 5000f, "time", 3f, "easetype", iTween.EaseType.easeOutBack));
		}
		iTween.MoveTo(car, iTween.Hash("z", 20, "time", 3, "easetype", iTween.EaseType.easeOutBack, "looptype", iTween.LoopType.none, "oncomplete", "disableCar" ,"oncompletetarget", this.gameObject));
	}

	public void enableNext() {
		isNextEnable = true;
	}
	
	public void disableCar() {
		previousCar.SetActive(false);
	}

	/// <summary>
	/// Steps the garage car forward or back within the bounds of carModels. At either end nothing
	/// moves, but the three-second lock still applies.
	/// </summary>
	public void gurageNextBackCar(bool isForward) {
		if (isNextEnable) {
			isNextEnable = false;
			currentCar = carModels[gurageSelectedCar];
			if (isForward) {
				if (gurageSelectedCar < carModels.Length - 1) {
					gurageSelectedCar++;
					moveInCar(carModels[gurageSelectedCar]);
					moveOutCar(currentCar, carModels[gurageSelectedCar]);
					updateCarData(gurageSelectedCar);
					carModels[gurageSelectedCar].SetActive(true);
					
					// A CarLockedStatus value of 1 means bought, because buyCar writes 1. A bought
					// car shows the second SelectBuy button and enables upgrade and paint. Any
					// other car shows its price, which is index × 2000; for example, car 3 costs
					// 6000.
					int isLocked = PlayerPrefs.GetInt("CarLockedStatus" + gurageSelectedCar.ToString(), 0);
					if (gurageSelectedCar != 0 && isLocked == 1) {
						SelectBuyButtons[0].SetActive(false);
						SelectBuyButtons[1].SetActive(true);
						upgradeButton.interactable = true;
						carPaintButton.interactable = true;
					} else {
						SelectBuyButtons[0].SetActive(true);
						SelectBuyButtons[1].SetActive(false);
						upgradeButton.interactable = false;
						carPaintButton.interactable = false;
						SelectBuyButtons[0].transform.GetComponentInChildren<Text>().text = (gurageSelectedCar * 2000).ToString();
					}

					if (gurageSelectedCar == 0) {
						upgradeButton.interactable = true;
						carPaintButton.interactable = true;
					}
				}
			} else {
				if (gurageSelectedCar > 0) {
					gurageSelectedCar--;
					moveInCar(carModels[gurageSelectedCar]);
					moveOutCar(currentCar, carModels[gurageSelectedCar]);
					updateCarData(gurageSelectedCar);
					carModels[gurageSelectedCar].SetActive(true);

					int isLocked = PlayerPrefs.GetInt("CarLockedStatus" + gurageSelectedCar.ToString(), 0);
					if (gurageSelectedCar != 0 && isLocked == 1) {
						SelectBuyButtons[0].SetActive(false);
						SelectBuyButtons[1].SetActive(true);
						upgradeButton.interactable = true;
						carPaintButton.interactable = true;
					} else {
						SelectBuyButtons[0].SetActive(true);
						SelectBuyButtons[1].SetActive(false);
						upgradeButton.interactable = false;
						carPaintButton.interactable = false;
						SelectBuyButtons[0].transform.GetComponentInChildren<Text>().text = (gurageSelectedCar * 2000).ToString();
					}

					// Car 0 is handled as owned. Stepping back to it enables upgrade and paint and
					// switches back to the second SelectBuy button.
					if (gurageSelectedCar == 0) {
						upgradeButton.interactable = true;
						carPaintButton.interactable = true;
						SelectBuyButtons[0].SetActive(false);
						SelectBuyButtons[1].SetActive(true);
					}
				}
			}
			// Re-enables browsing once the three-second car tweens have finished.
			Invoke("enableNext", 3f);
		}
	}

	/// <summary>
	/// The price is gurageSelectedCar × 2000, the same figure the garage displays. Cash must be
	/// strictly greater than the price, so car 2 (4000) is refused with exactly 4000 cash.
	/// </summary>
	public void buyCar(int carPrice) {
		int cash = PlayerPrefs.GetInt("cash", 300);
		int reqCash = gurageSelectedCar * 2000;
		if (reqCash < cash) {
			showPopup("Vehicle has been unlocked, Enjoy racing.");
			PlayerPrefs.SetInt("cash", cash - reqCash);
			PlayerPrefs.SetInt("CarLockedStatus" + gurageSelectedCar.ToString(), 1);
			upgradeButton.interactable = true;
			carPaintButton.interactable = true;
			SelectBuyButtons[0].SetActive(false);
			SelectBuyButtons[1].SetActive(true);
			updateCash(PlayerPrefs.GetInt("cash", 300));
		} else {
			showPopup("Can not buy, insufficient Cash, please win races or watch reward video to earn cash.");
		}
	}
	
	void changeCarInGurage(int selectedCarIndex) {
	}
	
	/// <summary>
	/// Makes the garage car the race car. loadValues and setCars read this key the next time the
	/// menu loads.
	/// </summary>
	public void selectCar() {
		PlayerPrefs.SetInt("selectedCar", gurageSelectedCar);
	}
	
	/// <summary>
	/// Shows the loading screen for the saved game type (indices 0 to 4) and then loads the scene
	/// by build index. A game type that matches none of the names shows no loading screen.
	/// </summary>
	public void loadLevel(int levelIndex) {
		_ads.destroyNativeAd();
		string gameType = PlayerPrefs.GetString("selectGameType");
		if (gameType == "Classic") {
			loadingScreens[0].SetActive(true);
		} else if (gameType == "Pursuit") {
			loadingScreens[1].SetActive(true);
		} else if (gameType == "Verses") {
			loadingScreens[2].SetActive(true);
		} else if (gameType == "Elemination") {
			loadingScreens[3].SetActive(true);
		} else if (gameType == "Drift") {
			loadingScreens[4].SetActive(true);
		}
		SceneManager.LoadScene(levelIndex);
	}
	
	
	/// <summary>
	/// Updates every icon image at once and saves the choice that loadValues restores.
	/// </summary>
	public void playerIcon(int iconIndex) {
		for (int i = 0; i < playerIconImage.Length; i++) {
			playerIconImage[i].sprite = playerIconSprites[iconIndex];
		}
		PlayerPrefs.SetInt("playerIconID", iconIndex);
	}
	
	
	#region Game Settings Buttons
	public void VolumeSliderValue(Slider volSlider) {
		PlayerPrefs.SetFloat("Volume", volSlider.value);
		print(volSlider.value);
	}

	/// <summary>
	/// Sets the global listener volume. loadValues restores it from "SFXVolume" on the next load.
	/// </summary>
	public void SFXVolumeValue(Slider volSlider) {
		PlayerPrefs.SetFloat("SFXVolume", volSlider.value);
		AudioListener.volume = volSlider.value;
	}

	/// <summary>
	/// Awake reads the same "MusicVolume" key to restore this value.
	/// </summary>
	public void MusicVolumeValue(Slider sliderValue) {
		PlayerPrefs.SetFloat("MusicVolume", sliderValue.value);
		MusicAudioSource.volume = sliderValue.value;
	}

	public void changeControls(int controlType) {
		PlayerPrefs.SetInt("ControlType", controlType);
		if (controlType == 0) {
			controlButtons[0].gameObject.SetActive(true);
			controlButtons[1].gameObject.SetActive(false);
		} else {
			controlButtons[0].gameObject.SetActive(false);
			controlButtons[1].gameObject.SetActive(true);
		}
	}
    #endregion

    #region Monetization
	/// <summary>
	/// The ads object already holds a reference to this menu, which loadValues assigned.
	/// </summary>
	public void showRewardVideo() {
		_ads.showVideoAd();
	}

	/// <summary>
	/// Adds 300 to both spendable cash and the lifetime earnings stat, then shows the popup and
	/// refreshes the cash labels.
	/// </summary>
	public void RewardPlayer() {
		int cash = PlayerPrefs.GetInt("cash", 300);

		//Stats
		int cashEarned = PlayerPrefs.GetInt("totalCashEarned", 0);
		PlayerPrefs.SetInt("totalCashEarned", cashEarned + 300);	//increase total cash earn

		popup.SetActive(true);
		popupMessageText.text = "You have been rewarded 300 cash.";
		PlayerPrefs.SetInt("cash", cash + 300);
		updateCash(PlayerPrefs.GetInt("cash", 300));
	}
    #endregion

    #region Stages Scroll
    /// <summary>
    /// Moves the scrollbar by one dot's share plus a quarter of that share. With four dots the step
    /// is 0.25 + 0.0625 = 0.3125.
    /// </summary>
    public void scrollStagesNew(bool isForward) {
		if (isForward) {
			StagesScrollbar.value += (1 / (float)scrollbarDots.Length) + (1 / (float)scrollbarDots.Length) / 4.0f;
		} else {
			StagesScrollbar.value -= (1 / (float)scrollbarDots.Length) + (1 / (float)scrollbarDots.Length) / 4.0f;
		}
	}

	/// <summary>
	/// Snaps between four positions: 0, 0.31, 0.64 and 0.95. Backward moves down one position and
	/// wraps from the first page to 0.95; for example, 0.64 goes to 0.31.
	/// </summary>
	public void scrollStages(bool isForward) {
		if (isForward) {
			if (StagesScrollbar.value < 0.29f) {
				StagesScrollbar.value = 0.31f;
			} else if (StagesScrollbar.value > 0.3f && StagesScrollbar.value < 0.6f) {
				StagesScrollbar.value = 0.64f;
			} else {
				StagesScrollbar.value = 0.95f;
			}
		} else {
			
			if (StagesScrollbar.value >= 0 && StagesScrollbar.value < 0.29f) {
				StagesScrollbar.value = 0.95f;
			} else if (StagesScrollbar.value > 0.29f && StagesScrollbar.value < 0.6f) {
				StagesScrollbar.value = 0f;
			} else if (StagesScrollbar.value > 0.6f && StagesScrollbar.value < 0.9f) {
				StagesScrollbar.value = 0.31f;
			} else {
				StagesScrollbar.value = 0.64f;
			}
		}
	}

	/// <summary>
	/// Highlights the dot whose band contains the value and sets that band's season title. Values
	/// in the gaps (0.2 up to 0.3, 0.6 to 0.61, and exactly 0.9) leave the dots and the title
	/// unchanged. scrollbarDots needs four entries.
	/// </summary>
	public void onScrollValueChange() {
		if (StagesScrollbar.value < 0.2f) {
			scrollbarDots[0].color = new Color(0, 0.5f, 1);
			scrollbarDots[1].color = new Color(1, 1, 1);
			scrollbarDots[2].color = new Color(1, 1, 1);
			scrollbarDots[3].color = new Color(1, 1, 1);

			SeasonText.text = "The Grean Land";
		} else if (StagesScrollbar.value >= 0.3f && StagesScrollbar.value < 0.6f) {
			scrollbarDots[0].color = new Color(1, 1, 1);
			scrollbarDots[1].color = new Color(0, 0.5f, 1);
			scrollbarDots[2].color = new Color(1, 1, 1);
			scrollbarDots[3].color = new Color(1, 1, 1);

			SeasonText.text = "Season 2 - Skyline";
		} else if (StagesScrollbar.value > 0.61f && StagesScrollbar.value < 0.9f) {
			scrollbarDots[0].color = new Color(1, 1, 1);
			scrollbarDots[1].color = new Color(1, 1, 1);
			scrollbarDots[2].color = new Color(0, 0.5f, 1);
			scrollbarDots[3].color = new Color(1, 1, 1);

			SeasonText.text = "Mountain Hills";
		} else if (StagesScrollbar.value > 0.9f) {
			scrollbarDots[0].color = new Color(1, 1, 1);
			scrollbarDots[1].color = new Color(1, 1, 1);
			scrollbarDots[2].color = new Color(1, 1, 1);
			scrollbarDots[3].color = new Color(0, 0.5f, 1);

			SeasonText.text = "The Air port";
		}
	}
    #endregion

	/// <summary>
	/// Opens the store page built from this app's own identifier.
	/// </summary>
	public void RateUs() {
		Application.OpenURL("https://play.google.com/store/apps/details?id="+ Application.identifier);
	}

	/// <summary>
	/// The saved name appears on the status screen the next time loadValues runs.
	/// </summary>
	public void savePlayerName(Text inputField) {
		PlayerPrefs.SetString("playerName", inputField.text);
	}
}
