/*
 * Keeps all game progress in two places at once: static fields that the rest of the game reads,
 * and PlayerPrefs under fixed string keys. Most _Change methods write both and save at once. At
 * start, _CheckPlayerPrefs writes defaults if IsFirstGame has never been stored, then LoadAllData
 * copies every key into the fields. EnterGame then either resumes the saved round (IsGaming is 1)
 * or calls LoadNewRound, which resets the per-round keys, sets IsGaming to 1 and reloads.
 * Collectibles are kept as two comma-joined strings that are split into string arrays on load.
 */
using UnityEngine;
using UnityEngine.UI;
public static class _gameplayData
{
    //play settings
    public static int _curDay;
    public static float _curTime;
    public static float _curScore;

    //player states
    public static int _curSpirit;
    public static float _curTired;
    public static float _curJoy;
    public static float _curComfort;
    public static float _curHealth;

    //levels
    public static int _curExerciseLv;
    public static int _curReadingLv;
    public static int _curBedroomLv;
    public static int _curLivingLv;
    public static int _curKitchenLv;

    //room exp
    public static float _curExerExp;
    public static float _curReadExp;
    public static float _curBedExp;
    public static float _curLivExp;
    public static float _curKitExp;
    //places
    public static int _curExerciseCount;
    public static int _curReadingCount;
    public static int _curBedroomCount;
    public static int _curLivingCount;
    public static int _curKitchenCount;

    //sound values
    public static float _musicValue;
    public static float _soundValue;

    //statistics
    public static  int _gameRoundCount;
    public static int _thisGameTitle;

    //Tool Variables
    public static int _isFirstGame;
    public static int _isGaming;
    public static int _lastGameEnding;

    public static int _haveNewColl;
    /// <summary>
    /// Parallel string arrays. _collectArray holds each collectible's count as a decimal string,
    /// and _collectEquieArray holds "1" or "0" for each entry as toggled by SaveEquieColl.
    /// </summary>
    public static string[] _collectEquieArray;
    public static string[] _collectArray;

	/// <summary>
	/// Per-mood tally kept only in memory: index spr-1 counts the calls to _CountCurSpirit with
	/// mood spr, and LoadNewRound replaces it with zeros.
	/// </summary>
	public static int[] _curSpiritArray = new int[5];

    /// <summary>
    /// Whether IsFirstGame exists decides fresh save or existing save, because _SetAllDataDefault
    /// always writes it. IsGaming is set to 0 first so that EnterGame takes the new-round path on a
    /// fresh save.
    /// </summary>
    public static void _CheckPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("IsFirstGame"))
        {
            //Load data !
            LoadAllData();
        }
        else
        {
            Debug.Log("欢迎来到传新游戏");
            PlayerPrefs.SetInt("IsGaming", 0);
            _SetAllDataDefault();
			LoadAllData ();
        }
    }

    /// <summary>
    /// Any IsGaming value other than 1 starts a new round; both remaining branches call
    /// LoadNewRound whatever IsFirstGame holds.
    /// </summary>
    public static void EnterGame()
    {
        if (PlayerPrefs.GetInt("IsGaming") == 1)
        {
            LoadAllData();
            Debug.Log("读取完毕");
        }
        else if (PlayerPrefs.GetInt("IsFirstGame") == 0)
        {
            LoadNewRound();
        }
        else
        {
			LoadNewRound ();
        }
    }

    public static void _LoadStartScene()
    {
    }

    /// <summary>
    /// Resets the whole save, including room levels, experience, statistics and all collectibles;
    /// visit counts and IsGaming are not written here.
    /// </summary>
    public static void _SetAllDataDefault()
    {
        PlayerPrefs.SetInt("CurDay",0);
        PlayerPrefs.SetFloat("CurTime",16.0f);
        PlayerPrefs.SetFloat("CurScore",0.0f);

        PlayerPrefs.SetInt("CurSpirit",1);
        PlayerPrefs.SetFloat("CurTired",100f);
        PlayerPrefs.SetFloat("CurJoy",0.0f);
        PlayerPrefs.SetFloat("CurComfort",0.0f);
        PlayerPrefs.SetFloat("CurHealth",0.0f);

        PlayerPrefs.SetInt("CurExerciseLv",1);
        PlayerPrefs.SetInt("CurReadingLv",1);
        PlayerPrefs.SetInt("CurBedroomLv",1);
        PlayerPrefs.SetInt("CurLivingLv",1);
        PlayerPrefs.SetInt("CurKitchenLv",1);

		PlayerPrefs.SetFloat("CurExerExp",0f);
		PlayerPrefs.SetFloat("CurReadExp",0f);
		PlayerPrefs.SetFloat("CurBedExp",0f);
		PlayerPrefs.SetFloat("CurLivExp",0f);
		PlayerPrefs.SetFloat("CurKitExp",0f);


        PlayerPrefs.SetFloat("MusicValue",0.6f);
        PlayerPrefs.SetFloat("SoundValue",0.6f);

        PlayerPrefs.SetInt("GameRoundCount",0);
        PlayerPrefs.SetInt("LastGameEnding",0);
        PlayerPrefs.SetInt("ThisGameTitle",0);

        PlayerPrefs.SetInt("IsFirstGame",1);

        // Passing true overwrites both collectible strings with zeros even when saved data exists.
        InitCollData (true);

        PlayerPrefs.Save();

        Debug.Log("Set All Data Defalt Completed");
    }

    /// <summary>
    /// Starts a round by resetting day, clock (16.0), score, mood, stats and visit counts. Room
    /// levels, experience, statistics and collectibles are kept. Setting IsGaming to 1 makes the
    /// next EnterGame resume this round.
    /// </summary>
    static void LoadNewRound()
    {
        PlayerPrefs.SetInt("CurDay",0);
        PlayerPrefs.SetFloat("CurTime",16.0f);
        PlayerPrefs.SetFloat("CurScore",0.0f);

		PlayerPrefs.SetInt("CurSpirit",1);
		// The mood tally has no key, so it is cleared here in memory.
		_curSpiritArray = new int[5];
        PlayerPrefs.SetFloat("CurTired",100f);
        PlayerPrefs.SetFloat("CurJoy",0.0f);
        PlayerPrefs.SetFloat("CurComfort",0.0f);
        PlayerPrefs.SetFloat("CurHealth",0.0f);
		PlayerPrefs.SetInt("CurExerciseCount",0);
		PlayerPrefs.SetInt("CurReadingCount",0);
		PlayerPrefs.SetInt("CurBedroomCount",0);
		PlayerPrefs.SetInt("CurLivingCount",0);
		PlayerPrefs.SetInt("CurKitchenCount",0);

        PlayerPrefs.SetInt("IsGaming",1);

        PlayerPrefs.Save();

        Debug.Log("New Round Begin");

        // Reloads so the static fields match the keys just written.
        LoadAllData();
    }

    /// <summary>
    /// Copies every key into its field. Missing keys read as 0, so visit counts are 0 before any
    /// round has written them.
    /// </summary>
    public static void LoadAllData()
    {
        _curDay = PlayerPrefs.GetInt("CurDay");
        _curTime = PlayerPrefs.GetFloat("CurTime");
        _curScore = PlayerPrefs.GetFloat("CurScore");

        _curSpirit = PlayerPrefs.GetInt("CurSpirit");
        _curTired = PlayerPrefs.GetFloat("CurTired");
        _curJoy = PlayerPrefs.GetFloat("CurJoy");
        _curComfort = PlayerPrefs.GetFloat("CurComfort");
        _curHealth = PlayerPrefs.GetFloat("CurHealth");

        _curExerciseLv = PlayerPrefs.GetInt("CurExerciseLv");
        _curReadingLv = PlayerPrefs.GetInt("CurReadingLv");
        _curBedroomLv = PlayerPrefs.GetInt("CurBedroomLv");
        _curLivingLv = PlayerPrefs.GetInt("CurLivingLv");
		_curKitchenLv = PlayerPrefs.GetInt("CurKitchenLv");

		_curExerExp = PlayerPrefs.GetFloat("CurExerExp");
		_curReadExp = PlayerPrefs.GetFloat("CurReadExp");
		_curBedExp = PlayerPrefs.GetFloat("CurBedExp");
		_curLivExp = PlayerPrefs.GetFloat("CurLivExp");
		_curKitExp = PlayerPrefs.GetFloat("CurKitExp");


		_curExerciseCount = PlayerPrefs.GetInt("CurExerciseCount");
		_curReadingCount = PlayerPrefs.GetInt("CurReadingCount");
		_curBedroomCount = PlayerPrefs.GetInt("CurBedroomCount");
		_curLivingCount = PlayerPrefs.GetInt("CurLivingCount");
		_curKitchenCount = PlayerPrefs.GetInt("CurKitchenCount");

        _musicValue = PlayerPrefs.GetFloat("MusicValue");
        _soundValue = PlayerPrefs.GetFloat("SoundValue");

        _gameRoundCount = PlayerPrefs.GetInt("GameRoundCount");
        _lastGameEnding = PlayerPrefs.GetInt("LastGameEnding");
        _thisGameTitle = PlayerPrefs.GetInt("ThisGameTitle");

        _isFirstGame = PlayerPrefs.GetInt("IsFirstGame");
        _isGaming = PlayerPrefs.GetInt("IsGaming");

        InitCollData (false);


        Debug.Log("All Data Loaded");
    }

    /// <summary>
    /// With reset true or an empty collectArray string, both arrays become 36 entries of "0" and
    /// are stored as "0,0,...,0". Otherwise both saved strings are split on commas, so the arrays
    /// are as long as the saved lists.
    /// </summary>
    public static void InitCollData(bool reset)
    {
		string tempcollData = PlayerPrefs.GetString("collectArray");
        string tempcolldata2 = PlayerPrefs.GetString("collectEquieArray");

        if (tempcollData.Length == 0 || reset)
        {
            string[] tempStringArray = new string[36];
            string[] tempStringArray2 = new string[36];
            for (int i = 0; i <= tempStringArray.Length - 1; i++)
            {
                tempStringArray2[i] = "0";
                tempStringArray[i] = "0";
            }
            Debug.Log(tempStringArray);

            string strArrayCon = string.Join(",", tempStringArray);
            string strArrayCon2 = string.Join(",", tempStringArray2);
            _collectEquieArray = tempStringArray2;
            _collectArray = tempStringArray;
            Debug.Log(strArrayCon);
            PlayerPrefs.SetString("collectArray", strArrayCon);
            PlayerPrefs.SetString("collectEquieArray", strArrayCon2);
            // This path writes the haveNewColl key but leaves the _haveNewColl field unchanged.
            PlayerPrefs.SetInt("haveNewColl", 0);
        }
        else
        {
            _collectEquieArray = tempcolldata2.Split(',');
            _collectArray = tempcollData.Split(',');
            _haveNewColl = PlayerPrefs.GetInt("haveNewColl");
         
        }
    }

    /// <summary>
    /// Extension on int, so it can be called as day._ChangeCurDay(); it replaces the day rather
    /// than adding to it.
    /// </summary>
    public static void _ChangeCurDay(this int day)
    {
        _curDay = day;
        PlayerPrefs.SetInt("CurDay", _curDay);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurTime(this float time)
    {
		_curTime = time;
        PlayerPrefs.SetFloat("CurTime",_curTime);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds to the score rather than replacing it: with 10 saved and scr 2.5 the new score is 12.5.
    /// </summary>
    public static void _ChangeCurScore(float scr)
    {
		Debug.Log ("score" + _curScore + " chang " + scr);
        _curScore = scr+_curScore;
        PlayerPrefs.SetFloat("CurScore",_curScore);
        PlayerPrefs.Save();
    }

	/// <summary>
	/// spr outside 1..5 makes the array index throw; a valid spr bumps its tally and becomes the
	/// current mood.
	/// </summary>
	public static void _CountCurSpirit(int spr)
	{
		Debug.Log (_curSpiritArray);
		_curSpiritArray [spr-1] += 1;
		_curSpirit = spr;
		PlayerPrefs.SetInt ("CurSpirit", _curSpirit);
	}

    public static void _ChangeCurTired(float tir)
    {
        _curTired = tir;
        PlayerPrefs.SetFloat("CurTired",_curTired);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurJoy(float joy)
    {
        _curJoy = joy;
        PlayerPrefs.SetFloat("CurJoy",_curJoy);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurComfort(float comf)
    {
        _curComfort= comf;
        PlayerPrefs.SetFloat("CurComfort",_curComfort);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurHealth(float heal)
    {
        _curHealth = heal;
        PlayerPrefs.SetFloat("CurHealth",_curHealth);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Levels above 5 are clamped (7 stores 5), lower values including 0 or negatives pass through,
    /// and exp is stored as given; the other room setters follow the same rule.
    /// </summary>
    public static void _ChangeCurExercisLv(int exer, float exp)
    {
		if (exer > 5)
			exer = 5;
        _curExerciseLv = exer;
        PlayerPrefs.SetInt("CurExerciseLv",_curExerciseLv);

        _curExerExp = exp;
        PlayerPrefs.SetFloat("CurExerExp",_curExerExp);

        PlayerPrefs.Save();
    }

    public static void _ChangeCurReadingLv(int read, float exp)
    {
		if (read > 5)
			read = 5;
        _curReadingLv = read;
        PlayerPrefs.SetInt("CurReadingLv",_curReadingLv);

		_curReadExp = exp;
		PlayerPrefs.SetFloat("CurReadExp",_curReadExp);

        PlayerPrefs.Save();
    }

    public static void _ChangeCurBedroomLv(int bed, float exp)
    {
		if (bed > 5)
			bed = 5;
        _curBedroomLv = bed;
        PlayerPrefs.SetInt("CurBedroomLv",_curBedroomLv);

		_curBedExp = exp;
		PlayerPrefs.SetFloat("CurBedExp",_curBedExp);

        PlayerPrefs.Save();
    }

    public static void _ChangeCurLivingLv(int liv, float exp)
    {
		if (liv > 5)
			liv = 5;
        _curLivingLv = liv;
        PlayerPrefs.SetInt("CurLivingLv",_curLivingLv);

		_curLivExp = exp;
		PlayerPrefs.SetFloat("CurLivExp",_curLivExp);

        PlayerPrefs.Save();
    }

    public static void _ChangeCurKitchenLv(int kit, float exp)
    {
		if (kit > 5)
			kit = 5;
        _curKitchenLv = kit;
        PlayerPrefs.SetInt("CurKitchenLv",_curKitchenLv);

		_curKitExp = exp;
		PlayerPrefs.SetFloat("CurKitExp",_curKitExp);

        PlayerPrefs.Save();
    }

	/// <summary>
	/// Adds count to the total read back from preferences, so a negative count lowers it; for
	/// example, stored 3 plus count 2 saves 5.
	/// </summary>
	public static void _ChangeCurExercisCount(int count)
	{
		int temp = PlayerPrefs.GetInt ("CurExerciseCount");
		temp = temp + count;
		_curExerciseCount = temp;
		PlayerPrefs.SetInt("CurExerciseCount",temp);
		PlayerPrefs.Save ();
	}

	public static void _ChangeCurReadingCount(int count)
	{
		int temp = PlayerPrefs.GetInt ("CurReadingCount");
		temp = temp + count;
		_curReadingCount = temp;
		PlayerPrefs.SetInt("CurReadingCount",temp);
		PlayerPrefs.Save ();
	}

	public static void _ChangeCurBedroomCount(int count)
	{
		int temp = PlayerPrefs.GetInt ("CurBedroomCount");
		temp = temp + count;
		_curBedroomCount = temp;
		PlayerPrefs.SetInt("CurBedroomCount",temp);
		PlayerPrefs.Save ();
	}

	public static void _ChangeCurLivingCount(int count)
	{
		int temp = PlayerPrefs.GetInt ("CurLivingCount");
		temp = temp + count;
		_curLivingCount = temp;
		PlayerPrefs.SetInt("CurLivingCount",temp);
		PlayerPrefs.Save ();
	}

	public static void _ChangeCurKitchenCount(int count)
	{
		int temp = PlayerPrefs.GetInt ("CurKitchenCount");
		temp = temp + count;
		_curKitchenCount = temp;
		PlayerPrefs.SetInt("CurKitchenCount",temp);
		PlayerPrefs.Save ();
	}

	public static void _ChangeMusicValue(float msc)
	{
		_musicValue = msc;
		PlayerPrefs.SetFloat("MusicValue",_musicValue);
		PlayerPrefs.Save();
	}

    public static void _ChangeSoundValue(float snd)
	{
		_soundValue = snd;
        PlayerPrefs.SetFloat("SoundValue",_soundValue);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Increments the in-memory value, so LoadAllData must have run first or the saved total would
    /// be counted up from 0.
    /// </summary>
    public static void _ChangeGameRoundCount()
    {
		_gameRoundCount = _gameRoundCount+1;
        PlayerPrefs.SetInt("GameRoundCount",_gameRoundCount);
        PlayerPrefs.Save();
    }

    public static void _ChangeLastGameEnding(int end)
    {
        _lastGameEnding = end;
        PlayerPrefs.SetInt("LastGameEnding",_lastGameEnding);
        PlayerPrefs.Save();
    }

    public static void _ChangeThisGameTitle(int ttl)
    {
        _thisGameTitle = ttl;
        PlayerPrefs.SetInt("ThisGameTitle",_thisGameTitle);
        PlayerPrefs.Save();
    }

    public static void _ChangeIsFirstGame(int isFirst)
    {
        _isFirstGame = isFirst;
        PlayerPrefs.SetInt("IsFirstGame",_isFirstGame);
        PlayerPrefs.Save();
    }

    public static void _ChangeIsGaming(int inGame)
    {
        _isGaming = inGame;
        PlayerPrefs.SetInt("IsGaming",_isGaming);
        PlayerPrefs.Save();
    }

    public static void _ChangeHaveNewColl(int havenew)
    {
        _haveNewColl = havenew;
        PlayerPrefs.SetInt("haveNewColl", _haveNewColl);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes only the counts list; equip flags are saved by SaveEquieColl.
    /// </summary>
    public static void SaveColl()
    {
        string strArrayCon = string.Join(",", _collectArray);
        PlayerPrefs.SetString("collectArray", strArrayCon);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// collid must index an existing entry, and that entry must parse as an int. For example, entry
    /// "1" with collcount 2 becomes "3", then the whole list is rejoined and saved.
    /// </summary>
    public static void addCollNum(int collid, int collcount)
    {
        int temp = int.Parse(_collectArray[collid]);
        temp = temp + collcount;
        _collectArray[collid] = temp.ToString();
        string strArrayCon = string.Join(",", _collectArray);
        PlayerPrefs.SetString("collectArray", strArrayCon);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Flips one equip flag: "1" becomes "0" and any other value becomes "1", then the whole list
    /// is rejoined and saved.
    /// </summary>
    public static void SaveEquieColl(int collid)
    {
        if (_collectEquieArray[collid] == "1")
        {
            _collectEquieArray[collid] = "0";
        }
        else
        {
            _collectEquieArray[collid] = "1";
        }

        string strArrayCon = string.Join(",", _collectEquieArray);
        PlayerPrefs.SetString("collectEquieArray", strArrayCon);
        PlayerPrefs.Save();
    }
}
