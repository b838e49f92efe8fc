/*
 * Drives one computer-controlled car on top of CarAI. It gives the car a random chassis colour,
 * raises torque and top speed while nitro is running, and tracks race time and distance along the
 * waypoints. At the finish it records the result in GamePlayManager's arrays. A fast hit from the
 * player knocks the car aside, disables CarAI for a while and briefly slows the whole game.
 * CarAI's original torque and top speed are read half a second after Awake, and StopNitroBoost
 * restores those values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AIControll : MonoBehaviour
{
    public Transform Chassis;
    public Transform NitroParticleTransform;
    public ParticleSystem[] nitroEffects;
    [HideInInspector]
    public float nitroUpgrade = 10;
    public MeshRenderer positionMeshRenderer;
    public Texture[] positionSprites;
    private RCC_AICarController aiControl;
    [Header("Extra Sounds")]
    public AudioSource extraSoundsAudioSource;
    public AudioClip NitroBoostStartSound;
    public AudioClip NitroBoostLoopSound, NitroCylenderCatchSound;
    public Transform powerObject;
    public float carPower = 150f;


    [HideInInspector] public bool isNitroActive, reachedFinishLine;
    [HideInInspector] public float gameTime, gameStartTime;
    private float NitroBoostAvailable;
    private CarAI CarController;
    private float OrignalEngineTorque, OrignalTopSpeed;
    [HideInInspector] public int carPosition;
    GamePlayManager _gamePlayManager;
    float initialpower;
    private float NitroActiveTime;

  
    public Color[] ColorCollection = new Color[]
      {
        new Color(0.4257f,0f,0f,1f),
        new Color(0.0156f,0.1992f,0f,1f),
       new Color(0f,0.1096f,0.4257f,1f),
       new Color(0.4375f,0f,0.6679f,1f),
new Color(0f,0.1875f,0.1875f,1f),
 new Color(0.0434f,0.0434f,0.0434f,1f),
   new Color(0.4531f,0.4531f,0.4531f,1f),
 new Color(0.4257f,0.3242f,0f,1f)
      };


    private void Awake()
    {
        initialpower = carPower;
        gameStartTime = Time.time;
        _gamePlayManager = FindObjectOfType<GamePlayManager>();
       // Using material instead of sharedMaterial gives this car its own copy, so the random
       // colour does not spread to other cars that share the material.
       Chassis.GetComponent<MeshRenderer>().material.SetColor("_DiffuseColor", ColorCollection[Random.Range(0, ColorCollection.Length)]);
       
       
        NitroBoostAvailable = nitroUpgrade;
        CarController = GetComponent<CarAI>();
        Invoke("getValues", 0.5f);
    }

    void getValues()
    {
        OrignalEngineTorque = CarController.maxTorque;
        OrignalTopSpeed = CarController.topSpeed;

    }

    void saveValues()
    {


    }

    float NitroActiveTimeMultiplayer = 1f;

    /// <summary>
    /// The bar is scaled before subtracting, so it shows the value from before this hit: with
    /// initialpower 150 and pow 30, the first call leaves the bar at 1 and carPower at 120, and the
    /// next leaves 0.8 and 90. carPower can fall below zero, and the bar then stays at 0.
    /// </summary>
    public void takePower(float pow)
    {
        if (carPower > 0f)
        {
            powerObject.transform.localScale = new Vector3(carPower / initialpower, powerObject.transform.localScale.y, powerObject.transform.localScale.z);
            carPower -= pow;
        }
        else
        {
            powerObject.transform.localScale = new Vector3(0, powerObject.transform.localScale.y, powerObject.transform.localScale.z);
        }
    }


    void LateUpdate()
    {
       
        // Nitro counts down here while it runs; once the boost left falls to 0.1, StopNitroBoost
        // clears isNitroActive.
        if (CarController.currentSpeed > 20f && reachedFinishLine == false)
        {
            if (NitroBoostAvailable > 0.1f)
            {
                // Until RefilNitro has set NitroActiveTime ahead of the clock, this difference is
                // negative, so StartNitroBoost plays its sound but adds no power, and the next
                // frame stops it again. After a refill the value is about nitroUpgrade seconds and
                // the boost engages, counting down to 0.1 before it stops.
                NitroBoostAvailable = NitroActiveTime - Time.time;
                if (!isNitroActive)
                    StartNitroBoost();
            }
            else
                StopNitroBoost();
        }
       
        if (gotWayPoint && notFinished)
        {
            // The waypoint index times 1000, plus the distance past the previous waypoint, gives
            // one rising number; waypoint 3 and 25 units further on gives 3025. notFinished stops
            // these updates after the finish.
            distanceTravelled = currentWaypointID * 1000 + Vector3.Distance(lastWaypoint.transform.position, transform.position);

        }
        

        if (reachedFinishLine == false)
            gameTime = Time.time - gameStartTime;
    }

    public void StartNitroBoost()
    {
        extraSoundsAudioSource.clip = NitroBoostLoopSound;
        extraSoundsAudioSource.Play();
        if (NitroBoostAvailable > 0 &&  isNitroActive == false && !reachedFinishLine)
        {
            // A quarter of the original torque is added on top of the current value, so 400
            // becomes 500, while top speed is set outright to the original plus 20.
            CarController.maxTorque = CarController.maxTorque + OrignalEngineTorque * 0.25f;
            CarController.topSpeed = OrignalTopSpeed + 20;

            for (int i = 0; i < NitroParticleTransform.childCount; i++)
            {
                NitroParticleTransform.GetChild(i).GetComponent<ParticleSystem>().Play();

            }
            NitroActiveTime = Time.time + NitroBoostAvailable;


            isNitroActive = true;

        }
    }

    public void StopNitroBoost()
    {
        extraSoundsAudioSource.Stop();
        CarController.maxTorque = OrignalEngineTorque;
        CarController.topSpeed = OrignalTopSpeed;

        for (int i = 0; i < NitroParticleTransform.childCount; i++)
        {
            NitroParticleTransform.GetChild(i).GetComponent<ParticleSystem>().Stop();

        }
        isNitroActive = false;

    }

    public void Initilize()
    {

    }

    public void startControl()
    {

        GetComponent<CarAI>().canControl = true;

    }
    public void RaceFinished()
    {

        GetComponent<CarAI>().canControl = false;
    }

    public void RefilNitro(Vector3 pos)
    {
        for (int i = 0; i < nitroEffects.Length; i++)
        {
            nitroEffects[i].Play();
        }
        NitroBoostAvailable = nitroUpgrade;
        NitroActiveTime = Time.time + NitroBoostAvailable;
        _gamePlayManager.regenerateNitro(pos);
    }

    GameObject currentWaypoint, lastWaypoint;
    int currentWaypointID;
    public float distanceTravelled = 0;
    public bool gotWayPoint = false;
    /// <summary>
    /// lastWaypoint keeps the previous point so that distanceTravelled is measured from it;
    /// gotWayPoint turns on at the first waypoint with an index above 0.
    /// </summary>
    public void SetWaypoints(GameObject currentPoint, int waypointID)
    {

        currentWaypointID = waypointID;
        if (currentWaypoint != null)
        {
            lastWaypoint = currentWaypoint;
        }
        currentWaypoint = currentPoint;
        if (waypointID > 0)
        {
            
                   gotWayPoint = true;

        }

    }

    public void changePosition(int PosIndex)
    {
        
        // -1 hides the position marker and shows the power bar's parent instead; any other value
        // indexes positionSprites.
        if (PosIndex != -1)
        {
            positionMeshRenderer.material.mainTexture = positionSprites[PosIndex];
        }
        else
        {
            positionMeshRenderer.gameObject.SetActive(false);
            powerObject.parent.gameObject.SetActive(true);
        }
    }

    bool notFinished = true;
    private void OnTriggerEnter(Collider other)
    {

        if (other.tag.Equals("FinishLine") && notFinished)
        {
            print("reached finish line: " + gameObject.name);
            notFinished = false;

            // Each finisher takes the first empty slot, so slot order is arrival order. This car
            // gets a random name and icon, and its time goes into the first zero entry of
            // GameOverTimes. notFinished makes this run only once per car.
            for (int i = 0; i < _gamePlayManager.GameOverPositions.Length; i++)
            {


                if (_gamePlayManager.GameOverPositions[i] == string.Empty)
                {
                    _gamePlayManager.GameOverPositions[i] = _gamePlayManager.playerNames[Random.Range(0, _gamePlayManager.playerNames.Length)];
                    _gamePlayManager.AIPlayersIconID[i] = Random.Range(0, _gamePlayManager.playerIconSprites.Length);
                    break;
                }
            }

            for (int i = 0; i < _gamePlayManager.GameOverTimes.Length; i++)
            {
                if (_gamePlayManager.GameOverTimes[i] == 0)
                {
                    _gamePlayManager.GameOverTimes[i] = gameTime;
                    break;
                }
            }

            _gamePlayManager.refreshGameOverScreen();
            GetComponent<CarAI>().canControl = false;
        }
    }
    
    void applyRandomForce(Vector3 forcePosition)
    {
        // A push of 1500 away from the contact point, applied there at once as an impulse.
        GetComponent<Rigidbody>().AddForceAtPosition((transform.position - forcePosition).normalized * 1500, forcePosition, ForceMode.Impulse);
        GetComponent<CarAI>().enabled = false;
        
        // Time.timeScale is eased from 0.1 back to 1 over 2 seconds through timeDelay;
        // ignoretimescale keeps the tween itself running at real speed while the game is slowed.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.1f, "to", 1f, "time", 2f, "easetype", iTween.EaseType.easeInExpo, "onupdate", "timeDelay", "onupdatetarget", gameObject, "ignoretimescale", true));
    
        StartCoroutine(hitDelay());
    }

    public void timeDelay(float scale)
    {
        Time.timeScale = scale;

    }
    bool isCollision;
    IEnumerator hitDelay()
    {
        // WaitForSeconds counts scaled time, so during the slow motion this lasts longer than 3
        // real seconds; isCollision blocks further knock-backs until it ends.
        yield return new WaitForSeconds(3f);
       
        GetComponent<CarAI>().enabled = true;
        isCollision = false;
    }

    void OnCollisionEnter(Collision collision)
    {
         
        if (collision.gameObject.CompareTag("Player") && collision.gameObject.GetComponent<playerSetupControlls>().CarController.speed > 60f && isCollision == false)
        {
            applyRandomForce(collision.contacts[0].point);
            collision.gameObject.GetComponent<playerSetupControlls>().playExplo();
            collision.gameObject.GetComponent<playerSetupControlls>()._gameScoring.KnockOutScore += 1;
            GetComponent<CarAI>().playCrash();
            isCollision = true;
        }

    }

}
