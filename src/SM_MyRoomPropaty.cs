/*
 * Serves as a Unity scene-manager base for the character room, holding the inspector-set tuning
 * values and UI references for levels, fever time, food spawning and menus, plus the helpers that
 * build lookup tables and read and write saved progress. setFoodSpec and setCharaPosData fill
 * tables once; setCharaPosData reads the wall objects, so those must be assigned first. The
 * getPP/setPP pairs wrap persistence: level, item count, food counts and timers go through
 * PPManager or PlayerPrefs under fixed keys, while coins and experience go through the AppManager
 * coin and experience managers.
 */
using UnityEngine;
using System.Collections.Generic;
using MyRoomLib;
using AppLib;

public class SM_MyRoomPropaty : CommonSceneManager
{
	public int iMaxLv;
	public int[] iNextLvEXP;
	protected bool bThisChallengeMissionFlg;

	[HideInInspector]
	public bool bNowFeverFlg;
	protected bool bPauseFeverFlg;
	public float fFeverTimeMax;
	protected float fFeverTimeCount;
	[HideInInspector]
	public float fFeverTimeRemain;
	[HideInInspector]
	public GameObject goFeaverTimeRemain;
	protected UILabel uilFeaverTimeRemain;


	protected int iMissionPoint = -1;
	protected bool bMissionLvArrivalView = true;

	protected GameObject goBg;
	protected GameObject goOverRay;
	public GameObject goWallTop;
	public GameObject goWallDown;
	public GameObject goWallRight;
	public GameObject goWallLeft;
	public GameObject goFooter_CoinsetBtn;
	public GameObject goFooter_PointsetBtn;

	public TweenPosition twpMenuBtn_Diary;
	public TweenPosition twpMenuBtn_Item;
	public GameObject goMenubtn_Close;

	public UISprite uisMenuBtn_Item;
	public BoxCollider bcMenuBtn_Item;
	public UISprite uisMenuBtn_Diary;
	public BoxCollider bcMenuBtn_Diary;

	public UISprite uisExpGauge;
	public TweenColor twcExpGauge;
	public UILabel uilExp;
	public UILabel uilNextMissionPt;
	public GameObject goMissionObj;

	public UILabel uilMoney;
	public UILabel uilLV;
	public GameObject goAddExp;
	public GameObject goAddExpParticle;
	public TweenPosition twpAddExp;
	public TweenAlpha twaAddExp;
	
	protected GameObject goMovieADBox;

	public GameObject goCoinParticle;
	public GameObject goTapParticle;
	public GameObject goGetExpParticle;
	public GameObject goAttackParticle;
	public GameObject goAttackParticleMax;
	public GameObject goAttackParticleIdol;
	public GameObject goAddEXPLabel;
	public GameObject goAddEXPLabel2;

	[HideInInspector]
	public bool bPopUpFlg;

	protected float fFoodAppearTimer;
	public float fFoodAppearTime;
	public float fFoodAppearTimeItem;
	[HideInInspector]
	public float fFoodInterval;

	protected bool bFoodCreate = true;
	public float fIkuseiPower = 2f;
	protected float fBoxLimitTime = 15.0f;
	protected float fBoxSpanTime = 180.0f;
	protected float fBoxSpanTimeFirst = 20.0f;

	/// <summary>
	/// Filled by setFoodSpec as a 4x2 table indexed by food type 1 to 3; row 0 stays all zero.
	/// </summary>
	protected float[,] fArrFoodSpec;

	public int iFoodNRate;
	public int iFoodRRate;
	public int iFoodSRRate;
	public int iFoodNRateItem;
	public int iFoodRRateItem;
	public int iFoodSRRateItem;

	[HideInInspector]
	public List<string> listFoodEat = new List<string>();

	[HideInInspector]
	public MyRoomLib.CharaPosDataType[] arrS_CPDT = new MyRoomLib.CharaPosDataType[12];


	[HideInInspector]
	public List<MyRoomLib.ObjFoodType> listFoodAppear = new List<MyRoomLib.ObjFoodType>();

	public string strN_FoodCoin = "1";
	public string strR_FoodCoin = "1";
	public string strSR_FoodCoin = "5";
	public float fNormalFoodCoinAppear = 0.1f;
	public int iShareGetCoinNo = 50;

	public int iHelpCharaNo = 1;

	[HideInInspector]
	public bool bNowPlayVoice;

	[HideInInspector]
	public MyRoomLib.EnumCharaState E_CharaState;

	public string[] strBgmName;
	public string[] strSEName;

	[HideInInspector]
	public bool bLvUp;
	[HideInInspector]
	public GameObject goLvUpBeforeBg;
	[HideInInspector]
	public GameObject goLvUpBeforeWhite;
	[HideInInspector]
	public GameObject goLvUpBeforeWhite2;
	[HideInInspector]
	public GameObject goLvUpEvoChara;
	[HideInInspector]
	public GameObject goLvUpResult;
	[HideInInspector]
	public GameObject goLvUpSNS;
	[HideInInspector]
	public GameObject goSharePresentGet;





	[HideInInspector]
	public CharaCtrl gcChara;
	[HideInInspector]
	public GameObject goChara;
	[HideInInspector]
	public TweenPosition twpChara;

	[HideInInspector]
	public int iOpeningState;

	[HideInInspector]
	public GameObject goImgChara;
	[HideInInspector]
	public BoxCollider bcImgChara;
	[HideInInspector]
	public TweenPosition twpImgChara;
	[HideInInspector]
	public UISprite uisImgChara;
	[HideInInspector]
	public UISpriteAnimation uisaImgChara;

	[HideInInspector]
	public GameObject goImgEat;


	[HideInInspector]
	public GameObject goImgSerif;
	[HideInInspector]
	public UISprite uisImgSerif;

	[HideInInspector]
	public GameObject goImgEx;
	[HideInInspector]
	public TweenPosition twpImgEx;

	[HideInInspector]
	public bool bHelpCharaNow;


	public int iFoodMaxNum;
	[HideInInspector]
	public int iListFoodNum;

	[HideInInspector]
	public Vector3 v3MoneyPos;

	[HideInInspector]
	public GameObject goMyRoomGallery;
	[HideInInspector]
	public bool bNowNewIcon;
	public GameObject goGalleryNewIcon;

	[HideInInspector]
	public GameObject goItemShop;
	public int iMaxHaveItem;

	[HideInInspector]
	public int iHaveItem;
	public int iItemPrice;
	public int iHelpCharaAddExp;
	[HideInInspector]
	public bool bItemAnimSkip;
	[HideInInspector]
	public GameObject goBtn_AnimSkip;

	[HideInInspector]
	public GameObject goMyRoomHelp;


	[HideInInspector]
	public bool bNowShine;

	public GameObject goAllNoneActive;

	protected GameObject goFadeInOut;
	protected GameObject goPopUpBgBlack;
	protected TweenAlpha twaFadeInOut;

	[HideInInspector]
	public GameObject goWhiteEffect;

	protected GameObject goTmp;


	// 食べ物の種類ごとのコイン・パラメータ
	protected void setFoodSpec()
	{
		// Reallocation discards any earlier values; the row index is the food type, so type 3
		// reads 3 and 5.
		fArrFoodSpec = new float[4, 2];
		fArrFoodSpec[1, 0] = 1f;
		fArrFoodSpec[1, 1] = 1f;
		fArrFoodSpec[2, 0] = 2f;
		fArrFoodSpec[2, 1] = 3f;
		fArrFoodSpec[3, 0] = 3f;
		fArrFoodSpec[3, 1] = 5f;
	}

	// レベル毎のキャラ位置データ
	public void setCharaPosData()
	{
		// Rebuilds all 12 entries from scratch, so repeated calls also pick up moved walls.
		arrS_CPDT = new MyRoomLib.CharaPosDataType[12];
		for( int i = 0; i < arrS_CPDT.Length; i++ )
		{
			arrS_CPDT[i] = new MyRoomLib.CharaPosDataType();
		}

		// Xmin, Xmax, XEat, YEat, XParticle, YParticle, YPivot, YDepth, LvUpY
		float[,] fArrPos = new float[,]
		{
			{ -230f, 230f,  91.4f, 141.7f,   10f, -10f, -100f, 100f,   -10f },
			{ -230f, 230f,  91.7f, 142.5f,   10f, -23f, -100f, 100f,   -10f },
			{ -230f, 230f,  89.9f, 141.8f,   10f, -10f, -100f, 100f,   0f },
			{ -230f, 230f,  90f,   143.4f,  -30f,  10f, -100f, 115f,   0f },
			{ -230f, 230f,  95.5f, 141.7f,  -30f,  10f, -100f, 122f,   0f },
			{ -230f, 230f,  87.8f, 165.4f,  -30f,  10f, -100f, 126f,   0f },
			{ -230f, 230f, 111.6f, 121.7f,  -30f, -20f, -100f, 130f,   0f },
			{ -230f, 230f,  52.3f, 150.84f, -30f,  10f, -100f, 93.54f, 0f },
			{ -200f, 200f, 110.9f,  36.1f,  -30f,  10f, -100f, 185.4f, 0f },
			{ -197f, 197f,  91.4f,  63.64f, -30f,  10f, -100f, 181f,   0f },
		};

		// Bounded by the table's row count, not the array length, so slots beyond the last table
		// row keep their default-constructed values; a table of more than 12 rows would throw
		// IndexOutOfRangeException.
		for( int iLv = 0; iLv < fArrPos.GetLength(0); iLv++ )
		{
			arrS_CPDT[iLv].fXposMin = fArrPos[iLv, 0];
			arrS_CPDT[iLv].fXposMax = fArrPos[iLv, 1];
			arrS_CPDT[iLv].fXPosEatDiff = fArrPos[iLv, 2];
			arrS_CPDT[iLv].fYPosEatDiff = fArrPos[iLv, 3];
			arrS_CPDT[iLv].fXPosParticleDiff = fArrPos[iLv, 4];
			arrS_CPDT[iLv].fYPosParticleDiff = fArrPos[iLv, 5];
			arrS_CPDT[iLv].fYPosPivotDiff = fArrPos[iLv, 6];
			arrS_CPDT[iLv].fYPosDepth = fArrPos[iLv, 7];
			// Only the Y offset varies per level; X and Z stay zero.
			arrS_CPDT[iLv].v3LvUpPos = new Vector3( 0f, fArrPos[iLv, 8], 0f );

			// The vertical range is read from the walls' current local positions and is identical
			// for every level; goWallDown and goWallTop must be assigned before this runs.
			arrS_CPDT[iLv].fYposMin = goWallDown.transform.localPosition.y;
			arrS_CPDT[iLv].fYposMax = goWallTop.transform.localPosition.y;
		}
	}

	void Start()
	{
	}

	public void deleteAllPP()
	{
		Debug.Log("All Clear!!!!!!!");
		// Clears every PlayerPrefs key for the app, not just this scene's, and Save writes the
		// deletion to disk at once.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	public int getPPNowLv()
	{
		int iLv=PPManager.instance.GetInt("MyRoom_CharaLv", 0);
		// A missing key returns the default 0, and any stored value of 0 or less is also treated
		// as level 1, so callers always get at least 1.
		if(iLv<=0)
		{
			iLv=1;
		}
		return iLv;
	}

	public void setPPNowLv( int iLv )
	{
		// The level can only rise: with 3 stored, setPPNowLv(2) writes nothing and setPPNowLv(5)
		// stores 5; setPPNowLv(1) on a fresh save also writes nothing because the getter already
		// reports 1.
		if(getPPNowLv()<iLv)
		{
			PPManager.instance.SetInt("MyRoom_CharaLv", iLv, true);
		}
	}

	public int getPPHaveItem()
	{
		// Returns the stored count without refreshing the cached iHaveItem field.
		int iItem=PPManager.instance.GetInt("MyRoom_HaveItemNo", 0);

		return iItem;
	}

	public void setPPHaveItem( int iItem )
	{
		// Keeps the cached field and the saved value equal.
		iHaveItem = iItem;

		PPManager.instance.SetInt("MyRoom_HaveItemNo", iHaveItem, true);
	}

	public void setPPHaveItemUpdate( int iItem )
	{
		// The delta is added to the saved value, not to the cached field; stored 2 with iItem -1
		// gives 1, and nothing stops the result going below zero.
		iHaveItem = getPPHaveItem() + iItem;
		
		PPManager.instance.SetInt("MyRoom_HaveItemNo", iHaveItem, true);
	}

	public int getPPHaveCoin()
	{
		// Despite the PP prefix, the count comes from the coin manager, not from a preference key.
		int iItem = AppManager.instance.GC_CoinManager.GetCoinQty();
		
		return iItem;
	}
	
	public void setPPHaveCoinUpdate( int iCoin )
	{
		AppManager.instance.GC_CoinManager.CoinUpdate( iCoin );
	}

	public int getPPExp()
	{
		return AppManager.instance.GC_ExpManager.GetExp();
	}

	public void setPPExp( int iExp )
	{
		AppManager.instance.GC_ExpManager.ExpUpdate( iExp );
	}

	public string getPPELastFoorAppearTime()
	{
		// Reads straight from PlayerPrefs with a null default, while the setter writes through
		// PPManager.
		return PlayerPrefs.GetString( "LastFoorAppearTime" , null );
	}
	
	public void setPPLastFoorAppearTime( string strTick )
	{
		PPManager.instance.SetString( "LastFoorAppearTime" , strTick, true);
	}


	public int getPPFoodAppearNum( int iFoodType )
	{
		// The key is built from the type number, so type 2 reads "Food2", the same key
		// setPPResetGameData zeroes.
		return PPManager.instance.GetInt( "Food"+iFoodType.ToString() , 0);
	}

	public void setPPAddFoodAppearNum( int iFoodType )
	{
		// Read-modify-write of the saved count, adding one per call.
		PPManager.instance.SetInt( "Food"+iFoodType.ToString() , getPPFoodAppearNum( iFoodType ) +1, true);
	}

	public void setPPDelFoodAppearNum( int iFoodType )
	{
		// Has no floor, so a count of 0 becomes -1.
		PPManager.instance.SetInt( "Food"+iFoodType.ToString() , getPPFoodAppearNum( iFoodType ) -1, true);
	}


	public void setPPInitFoodAppearNum( int iFoodType )
	{
		PPManager.instance.SetInt( "Food"+iFoodType.ToString() , 0, true);
	}

	public float getPPFeverRestTime()
	{
		// Reads straight from PlayerPrefs and returns 0 when no value is saved.
		return PlayerPrefs.GetFloat( "FeverRestTime" , 0f);
	}
	
	public void setPPFeverRestTime( float fItemRestTime )
	{
		PPManager.instance.SetFloat( "FeverRestTime" , fItemRestTime , true );
	}
	
	public void setPPResetGameData()
	{
		// These direct writes are flushed by the Save below before the PPManager calls run.
		UnityEngine.PlayerPrefs.SetInt("NowLv",1);
		UnityEngine.PlayerPrefs.SetInt("Opening",0);
		UnityEngine.PlayerPrefs.SetInt("Exp",0);
		UnityEngine.PlayerPrefs.SetFloat("ItemRestTime",0f);
		UnityEngine.PlayerPrefs.SetInt("Food1",0);
		UnityEngine.PlayerPrefs.SetInt("Food2",0);
		UnityEngine.PlayerPrefs.SetInt("Food3",0);
		UnityEngine.PlayerPrefs.SetString("EndingState",string.Empty);
		UnityEngine.PlayerPrefs.SetInt("TwitterLv",0);
		UnityEngine.PlayerPrefs.SetInt("LineLv",0);

		PlayerPrefs.Save();

		// The level is written directly here because setPPNowLv only ever raises it and so could
		// not bring it back to 1.
		PPManager.instance.SetInt("MyRoom_CharaLv", 1, true);
// Zeroes the experience key directly rather than through the experience manager that getPPExp
// reads.
PPManager.instance.SetInt("Game.Exp", 0, true);
	}

}
