/*
 * Holds global game state and tuning values as static fields, and the rest of the game reads and
 * writes them directly. Ball, for example, reads the mass and the velocity caps. GetGameMode holds
 * the mode string ("Bot", "Tourney", "Trick", "Tutorial") that most branches compare against.
 * CurrentBet is the key for the bot lookups: turn time, accuracy, and a random roll that decides
 * whether the bot will err and how. A few helpers turn chat numbers into phrases, load avatar
 * sprites and format counts with space-separated thousands.
 */
using UnityEngine;
using UnityEngine.UI;

//Enum for Error Bot 
public enum eTypeErrorBot
{
    /// <summary>
    /// The kind of mistake the bot makes, chosen at random by TypeErroBot.
    /// </summary>
    Accurency, StrikePower
}

public static class Constance
{

    public static bool MustMinusLifeTrickMode;

    public static bool PlayerWatchVideoInWinPlayerPanel;

    public static bool FirstSessionForWhiteBallController;

    public static bool FistStartSeching;

    public static bool FistStartGame;

    public static bool FistStartSechingTourney;

    public static bool PlaySoundGame;

    public static bool PlayMusicGame;

    /// <summary>
    /// Backing field for GetGameMode; comparisons elsewhere are exact string matches, so any other
    /// spelling falls through every mode branch.
    /// </summary>
    public static string GameMode;

    public static bool NeedUpdateLevel;

    public static int CurrentLevelTrick;

    public static int ResultWinsLevel;

    public static string HowShop;

    public static string WhereWeNow;

    public static int CountWinsOpponent;
    public static int CountLostOpponent;

    public static int IconOpponentNumber;

    public static string NameOpponent;

    public static string NameCountryOpponent;

    public static int CurrentCueOpponent;

    public static int CurrentLevelOpponent;

    /// <summary>
    /// Key for GetTimePlayerInCard, GetAccuracy and GetErrorBot. A bet not listed in their switches
    /// leaves each result at its default.
    /// </summary>
    public static int CurrentBet;

    public static int NumberCurrentCardOneOnOne;


    public static bool WinInRatingTournament;
    public static bool WinInRatingCountry;
    public static bool WinInRatingGlobal;


    public static int PositionInRatingTournament;
    public static int PositionInRatingCountry;
    public static int PositionInRatingGlobal;
    
    
    public static string SimpleHard;
    public static string MediumHard;
    public static string ExtraHard;
    public static string FavouriteHard;
    public static string MegaHard;

    public static string SimpleSimple;
    public static string MediumSimple;
    public static string ExtraSimple;
    public static string FavouriteSimple;
    public static string MegaSimple;

    /// <summary>
    /// Resting and drag thresholds for balls, kept with the other ball physics values.
    /// </summary>
    public static float MinVelocityBallsAfterHeSleep = 0.001f;

    public static float SqrMagnitudeAfterBallUpAngularGrag = 0.35f;

    public static float AngularDragMax = 1.5f;

    /// <summary>
    /// Applied to every Ball's Rigidbody in Ball.Start.
    /// </summary>
    public static float MaxAngularVelocityBalls = 70;

    public static float MaxDepenetrationrVelocityBalls = 70;


    /// <summary>
    /// Table-level z for resting balls; Ball.Update puts a ball that sank too far back at this z.
    /// </summary>
    public static float PositionZBallsInTable
    {
        get
        {
            return -0.197f;
        }
    }

    public static float PositionZBallsInCollisionPocket = -0.3503428f;

    public static float ConstanceForRadiusWhiteBall = 0.95f;

    public static float ConstanceForRadiusWhiteBallBot = 0.8f;

    /// <summary>
    /// Backing field for GetStrikePower, which starts at 10.
    /// </summary>
    public static float StrikePower = 10;

    public static string NameDataBase_2 = "Game_db_24.db";
    public static string NameDataBase = "Game_db_22.db";
    public static string NameDataBaseTest = "Game_db_test.db";

    public static float SpeedRotateCueInBoard_2D_TrickShot = 0.55f;
    public static float SpeedSlowAimRotateCueInBoard = 0.7f;

    public static float MinLongLineAfterStrikeBall = 0.8f;
    public static float MaxLongLineAfterStrike = 2.2f;

    public static float MinLongLineAfterStrikeWhiteBallAfterStrike = 0.2f;

    public static float CoefColorLongLine = 2.1f;
    public static float CoefColorLongLineForTrickShot = 2.6f;

    public static float CoefLineWhiteBallTrickShot = 2.8f;
    public static float CoefLineWhiteBall = 2.6f;

    public static int WhoFirstTurnBot = 2;

    public static bool Wins { get; set; }

    /// <summary>
    /// Backing field for GetWhyGameOver, which starts at 1.
    /// </summary>
    public static int WhyGameOver = 1;

    public static bool SomeWindowWasOpen { get; set; }

    public static int MaxDistanseFromBallAndCueWhenPowerStrikeNotNull = 2;

    public static float MaxValueForParametr = 10f;

    public static float MaxValueForVisualCue = 4f;


    public static float AngleBeetween = 110f;
    public static float AngleBeetweenUpcenterDownCenter = 30f;

    public static float AngleBeetweenUpcenterDownCenterTwoCheckMIN = 37f;
    public static float AngleBeetweenUpcenterDownCenterTwoCheckMAX = 135f;

    /// <summary>
    /// Gets the must minus life trick mode.
    /// </summary>
    /// <value>The must minus life trick mode.</value>
    public static bool GetMustMinusLifeTrickMode { get { return MustMinusLifeTrickMode; } set { MustMinusLifeTrickMode = value; } }

    public static float BallMass 
    {
        get
        {
            // Ball.Start applies this mass and then, in Tutorial mode, replaces it with 0.7.
            return 0.3f;
        }
    }

    public static float DragNormal 
    {
        get
        {
            return 0.09f;
        }
    }

    public static float AngularDragNormal
    {
        get
        {
            return 0.03f;
        }
    }

    public static bool WasStopTimerPlayer { get; set; }

    public static bool SlowAimTouch { get; set; }

    public static bool StrikePowerTouch { get; set; }

    public static bool SpinControllerTouch { get; set; }

    public static bool ActiveCameraRotateTable { get; set; }

    public static int ValueLight { get; set; }
    public static int ValueAnte { get; set; }

    /// <summary>
    /// Gets the current level trick.
    /// </summary>
    /// <value>The current level trick.</value>
    public static int GetCurrentLevelTrick { get { return CurrentLevelTrick; } set { CurrentLevelTrick = value; } }

    /// <summary>
    /// Gets the game mode.
    /// </summary>
    /// <value>The game mode.</value>
    public static string GetGameMode { get { return GameMode; } set { GameMode = value; } }

    /// <summary>
    /// Gets the strike power.
    /// </summary>
    /// <value>The strike power.</value>
    public static float GetStrikePower { get { return StrikePower; } set { StrikePower = value; } }

    public static string TrickShotGameMode { get; set; }
    public static string BotGameMode { get; set; }

    /// <summary>
    /// Gets the count combo.
    /// </summary>
    /// <value>The count combo.</value>
    public static int CountCombo { get; set; }

    /// <summary>
    /// Gets the count amazing.
    /// </summary>
    /// <value>The count amazing.</value>
    public static int CountAmazing { get; set; }

    /// <summary>
    /// Gets the count trick shot.
    /// </summary>
    /// <value>The count trick shot.</value>
    public static int CountTrickShot { get; set; }

    /// <summary>
    /// Gets the result combo.
    /// </summary>
    /// <value>The result combo.</value>
    public static int ResultCombo { get; set; }

    /// <summary>
    /// Gets the result amazing.
    /// </summary>
    /// <value>The result amazing.</value>
    public static int ResultAmazing { get; set; }

    /// <summary>
    /// Gets the result trick shot.
    /// </summary>
    /// <value>The result trick shot.</value>
    public static int ResultTrickShot { get; set; }

    /// <summary>
    /// Gets the why game over.
    /// </summary>
    /// <value>The why game over.</value>
    public static int GetWhyGameOver { get { return WhyGameOver; } set { WhyGameOver = value; } }

    /// <summary>
    /// Gets the speed move cue bot.
    /// </summary>
    /// <value>The speed move cue bot.</value>
    public static float GetSpeedMoveCueBot { get { return SpeedMoveCueBot; } set { SpeedMoveCueBot = value; } }

    /// <summary>
    /// Backing field for GetSpeedMoveCueBot above. As a static initializer it is already 0.2 before
    /// the property is first used.
    /// </summary>
    public static float SpeedMoveCueBot = 0.2f;


    /// <summary>
    /// Looks up the turn time for the current mode and bet; any other mode, or a bet not listed,
    /// returns 0. Example: in Bot mode a bet of 3600 gives 22, but in Tourney mode the same bet
    /// gives 0 because it is not listed there.
    /// </summary>
    public static float GetTimePlayerInCard()
    {
        float turnTime = 0;

        if (GetGameMode == "Bot")
        {
            switch (CurrentBet)
            {
                case 100:
                    turnTime = 20;
                    break;

                case 400:
                    turnTime = 20;
                    break;


                case 1200:
                    turnTime = 21;
                    break;


                case 3600:
                    turnTime = 22;
                    break;


                case 12000:
                    turnTime = 20;
                    break;


                case 35000:
                    turnTime = 20;
                    break;

                case 150000:
                    turnTime = 20;
                    break;


                case 500000:
                    turnTime = 22;
                    break;

                case 1000000:
                    turnTime = 24;
                    break;

                case 2000000:
                    turnTime = 25;
                    break;
            }
        }

        if (GetGameMode == "Tourney")
        {
            switch (CurrentBet)
            {
                case 1200:
                    turnTime = 20;
                    break;

                case 5000:
                    turnTime = 21;
                    break;

                case 12000:
                    turnTime = 21;
                    break;

                case 25000:
                    turnTime = 21;
                    break;


                case 50000:
                    turnTime = 22;
                    break;

            }
        }


        return turnTime;
    }


    /// <summary>
    /// Every listed bet in Bot or Tourney mode gives 0.265; any other mode or bet gives 0.
    /// </summary>
    public static float GetAccuracy()
    {
        float accuracy = 0;

        if (GetGameMode == "Bot")
        {
            switch (CurrentBet)
            {
                case 100:
                    accuracy = 0.265f;
                    break;

                case 400:
                    accuracy = 0.265f;
                    break;


                case 1200:
                    accuracy = 0.265f;
                    break;


                case 3600:
                    accuracy = 0.265f;
                    break;


                case 12000:
                    accuracy = 0.265f;
                    break;


                case 35000:
                    accuracy = 0.265f;
                    break;

                case 150000:
                    accuracy = 0.265f;
                    break;


                case 500000:
                    accuracy = 0.265f;
                    break;

                case 1000000:
                    accuracy = 0.265f;
                    break;

                case 2000000:
                    accuracy = 0.265f;
                    break;
            }
        }

        if (GetGameMode == "Tourney")
        {
            switch (CurrentBet)
            {
                case 1200:
                    accuracy = 0.265f;
                    break;

                case 5000:
                    accuracy = 0.265f;
                    break;

                case 12000:
                    accuracy = 0.265f;
                    break;

                case 25000:
                    accuracy = 0.265f;
                    break;


                case 50000:
                    accuracy = 0.265f;
                    break;

            }
        }


        return accuracy;
    }

    public static eTypeErrorBot GetTypeErrorBot { get; set; }
	
    /// <summary>
    /// Set to true by GetErrorBot when the roll calls for an error; nothing in this class sets it
    /// back to false.
    /// </summary>
    public static bool ErrorBot { get; set; }
	
  
    /// <summary>
    /// Rolls whether the bot errs on this turn and, if so, picks the error type. With integer
    /// arguments the upper bound of RandomRange is excluded, so each roll gives 1 to 4 with equal
    /// odds. Bot mode: bet 100 errs on 1 to 3 (3 in 4), bet 400 on 1 to 2 (1 in 2), bet 1200 on 1
    /// only (1 in 4), and higher bets never err. Tourney mode: bet 1200 errs 1 in 2, bet 5000 errs
    /// 1 in 4, and higher bets never err.
    /// </summary>
    public static void GetErrorBot()
    {
        bool _StateError = false;

        if (GetGameMode == "Bot")
        {
            switch (CurrentBet)
            {
                case 100:
                    int randomNumberNo = UnityEngine.Random.RandomRange(1, 5);

                    if (randomNumberNo == 1 | randomNumberNo == 2 | randomNumberNo == 3)
                    {
                        ErrorBot = true;
                        TypeErroBot();
                    }
                    else
                    {
                        _StateError = false;
                    }
                    break;

                case 400:
                    int randomNumberNo_2 = UnityEngine.Random.RandomRange(1, 5);

                    if (randomNumberNo_2 == 1 | randomNumberNo_2 == 2)
                    {
                        ErrorBot = true;
                        TypeErroBot();
                    }
                    else
                    {
                        _StateError = false;
                    }
                    break;

                case 1200:
                    int randomNumberNo_3 = UnityEngine.Random.RandomRange(1, 5);

                    if (randomNumberNo_3 == 1)
                    {
                        ErrorBot = true;
                        TypeErroBot();
                    }
                    else
                    {
                        _StateError = false;
                    }
                    break;


                case 3600:
                    _StateError = false;
                    break;


                case 12000:
                    _StateError = false;
                    break;


                case 35000:
                    _StateError = false;
                    break;

                case 150000:
                    _StateError = false;
                    break;


                case 500000:
                    _StateError = false;
                    break;

                case 1000000:
                    _StateError = false;
                    break;

                case 2000000:
                    _StateError = false;
                    break;
            }
        }
        if (GetGameMode == "Tourney")
        {
            switch (CurrentBet)
            {
                case 1200:
                    int randomNumberNo = UnityEngine.Random.RandomRange(1, 5);

                    if (randomNumberNo == 1 | randomNumberNo == 2)
                    {
                        ErrorBot = true;
                        TypeErroBot();
                    }
                    else
                    {
                        _StateError = false;
                    }
                    break;

                case 5000:
                    int randomNumberNo_2 = UnityEngine.Random.RandomRange(1, 5);

                    if (randomNumberNo_2 == 1)
                    {
                        ErrorBot = true;
                        TypeErroBot();
                    }
                    else
                    {
                        _StateError = false;
                    }
                    break;


                case 12000:
                    _StateError = false;
                    break;


                case 25000:
                    _StateError = false;
                    break;


                case 50000:
                    _StateError = false;
                    break;

              



            }
        }


    }
   
    /// <summary>
    /// A roll of 1 to 3 picks Accurency and a roll of 4 picks StrikePower, so accuracy errors are
    /// three times as likely.
    /// </summary>
    public static void TypeErroBot()
    {
        int randomNumberNo = UnityEngine.Random.RandomRange(1, 5);

        if (randomNumberNo == 1 | randomNumberNo == 2 | randomNumberNo == 3)
        {
            GetTypeErrorBot = eTypeErrorBot.Accurency;
        }
        else
        {
            GetTypeErrorBot = eTypeErrorBot.StrikePower;
        }
    }

    /// <summary>
    /// Maps chat numbers 1 to 6 to fixed phrases; any other number returns string.Empty.
    /// </summary>
    public static string GetPharaseChatForNumber(int Number)
    {
        string PharaseChat = string.Empty;

        switch (Number)
        {
            case 1:
                PharaseChat = "Good Luck!";
                break;

            case 2:
                PharaseChat = "Thanks";
                break;

            case 3:
                PharaseChat = "WOW";
                break;

            case 4:
                PharaseChat = "Ooops";
                break;

            case 5:
                PharaseChat = "You'good!";
                break;

            case 6:
                PharaseChat = "NiceShot";
                break;

        }


        return PharaseChat;
    }

    /// <summary>
    /// Loads a sprite from Resources under "ResultAwatar/" followed by the given name;
    /// Resources.Load returns null when nothing is found at that path.
    /// </summary>
    public static Sprite GetIcon(string Number)
    {
        return Resources.Load<Sprite>("ResultAwatar/" + Number);
    }

    /// <summary>
    /// Groups digits with spaces by choosing a custom format for each magnitude, where the space is
    /// copied literally. Examples: 1234 gives "1 234", 12345 gives "12 345" and 1234567 gives "1
    /// 234 567". Values up to 999, values above 999999999 and negative values use plain ToString
    /// with no grouping.
    /// </summary>
    public static string GetValueToFormat(int Count)
    {
        string resultValue = string.Empty;

        if (Count > 999 & Count <= 9999)
        {
            resultValue = Count.ToString("# ###");
        }
        else if (Count > 9999 & Count <= 99999)
        {
            resultValue = Count.ToString("## ###");
        }
        else if (Count > 99999 & Count <= 999999)
        {
            resultValue = Count.ToString("### ###");
        }
        else if (Count > 999999 & Count <= 9999999)
        {
            resultValue = Count.ToString("# ### ###");
        }
        else if (Count > 9999999 & Count <= 99999999)
        {
            resultValue = Count.ToString("## ### ###");
        }
        else if (Count > 99999999 & Count <= 999999999)
        {
            resultValue = Count.ToString("### ### ###");
        }
        else
        {
            resultValue = Count.ToString();
        }

        return resultValue;
    }

    public static string WhereNewLevel { get; set; }

    public static int LastExperience { get; set; }
}
