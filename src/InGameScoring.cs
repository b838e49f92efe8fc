/*
 * Holds a race's stunt tallies and turns each one into a row on the results panel when
 * UpdateResultScreen is called. For each tally it lights that row's icon and adds the row's cash
 * to StuntsCash. The tallies are public fields that this class only reads. Nothing here resets the
 * tallies or StuntsCash, so every call adds the whole bonus again onto the current total. Icons
 * must hold at least nine images, indexed 0 to 8 in the order the rows are checked.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameScoring : MonoBehaviour
{
    public int CleanSelectionScore;

    public int DriftScore;

    public float DriftTime;

    public float InAirScore;

    public int KnockOutScore;

    public int NoWreckScore;

    public int RampsJumpedScore;

    public int NitroCollected;

    public float NitroBoostDuration;

    [Space(12)]
    [Header("UI")]
    public Text CleanSelectionScoreText;

    public Text DriftScoreText;

    public Text DriftTimeText;

    public Text InAirScoreText;

    public Text KnockOutScoreText;

    public Text NoWreckScoreText;

    public Text RampsJumpedScoreText;

    public Text NitroCollectedText;

    public Text NitroBoostDurationText;

    public Image[] Icons;

    public Image PlayerIcon;

    public Text PlayerName;

    public Text RaceTime;

    public Text CashReward;

    public Image PositionSprite;

    /// <summary>
    /// Running cash bonus, which only UpdateResultScreen ever increases.
    /// </summary>
    public int StuntsCash;

    #region Unity API

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion


    #region COnfigurations

    public void AddScoreAnimation(string score)
    {
    }

    /// <summary>
    /// Each row either earns, showing count, multiplier and cash and whitening its icon, or shows a
    /// fixed zero row. Icons of unearned rows keep whatever color they already had.
    /// </summary>
    public void UpdateResultScreen()
    {
        if(CleanSelectionScore > 0)
        {
            Icons[0].color = Color.white;
            // For example, 3 clean selections show "3X10      30" and add 30.
            CleanSelectionScoreText.text = string.Format("{0}X10      {1}", CleanSelectionScore, CleanSelectionScore*10);
            StuntsCash += CleanSelectionScore * 10;
        }
        else
        {
            CleanSelectionScoreText.text = "0X10      0";
        }

        if(DriftScore > 0)
        {
            Icons[1].color = Color.white;
            DriftScoreText.text = string.Format("{0}X1      {1}",DriftScore, DriftScore);
            StuntsCash += DriftScore;
        }
        else
        {
            // Unlike the other zero rows, this one omits the multiplier text.
            DriftScoreText.text = "      0";
        }

        // Float tallies need at least 0.99 to count. A value of 2.456 shows "2.46X10" and adds 24,
        // since the cast truncates 24.56.
        if(DriftTime > 0.99f)
        {
            Icons[2].color = Color.white;
            DriftTimeText.text = string.Format("{0:F2}X10      {1}", DriftTime, (int)(DriftTime * 10.0f));
            StuntsCash += (int)(DriftTime * 10.0f);
        }
        else
        {
            DriftTimeText.text = "0X10      0";
        }

        // Airtime follows the drift-time rule, so 0.5 shows the zero row and adds nothing.
        if(InAirScore > 0.99f)
        {
            Icons[3].color = Color.white;
            InAirScoreText.text = string.Format("{0:F2}X10      {1}", InAirScore, (int)(InAirScore * 10.0f));
            StuntsCash += (int)(InAirScore * 10.0f);
        }
        else
        {
            InAirScoreText.text = "0X10      0";
        }

        if(KnockOutScore > 0)
        {
            Icons[4].color = Color.white;
            KnockOutScoreText.text = string.Format("{0}X10      {1}", KnockOutScore, KnockOutScore*10);
            StuntsCash += KnockOutScore * 10;
        }
        else
        {
            KnockOutScoreText.text = "0X10      0";
        }

        // The cash runs the other way here: any positive NoWreckScore earns nothing, while zero or
        // below earns a flat 100 and lights icon 5.
        if (NoWreckScore > 0)
        {
            NoWreckScoreText.text = "0";
        }
        else
        {
            NoWreckScoreText.text = "      100";
            StuntsCash += 100;
            Icons[5].color = Color.white;
        }

        if (RampsJumpedScore > 0)
        {
            Icons[6].color = Color.white;
            RampsJumpedScoreText.text = string.Format("{0}X10      {1}", RampsJumpedScore, RampsJumpedScore*10);
            StuntsCash += RampsJumpedScore * 10;
        }
        else
        {
            RampsJumpedScoreText.text = "0X10      0";
        }

        if(NitroCollected > 0)
        {
            Icons[7].color = Color.white;
            NitroCollectedText.text = string.Format("{0}X10      {1}",NitroCollected, NitroCollected*10);
            StuntsCash += NitroCollected * 10;
        }
        else
        {
            NitroCollectedText.text = "0X10      0";
        }

        // Uses the same 0.99 threshold and truncating cast as the drift-time and airtime rows.
        if(NitroBoostDuration > 0.99f)
        {
            Icons[8].color = Color.white;
            NitroBoostDurationText.text = string.Format("{0:F2}X10      {1}", NitroBoostDuration,(int)(NitroBoostDuration * 10.0f));
            StuntsCash += (int)(NitroBoostDuration * 10.0f);
        }
        else
        {
            NitroBoostDurationText.text = "0X10      0";
        }
    }
    #endregion
}
