/*
 * Data kinds of the MyRoom cat scene. EnumCharaState is what the cat is doing (CharaCtrl changes
 * it, and only while it is neither Eat nor MoveEat does the cat's depth follow its height).
 * ObjFoodType is one food lying in the room: its number (the id queued in listFoodEat), its kind
 * 1..3, its object and that object's sprite and FoodCtrl. CharaPosDataType holds one level's
 * placement numbers (SM_MyRoomPropaty.setCharaPosData fills one per level in the order Xmin, Xmax,
 * XEat, YEat, XParticle, YParticle, YPivot, YDepth, LvUpY; Ymin/Ymax come from the room walls).
 */
using UnityEngine;

namespace MyRoomLib
{
	// キャラの状態
	public enum EnumCharaState
	{
		Idol = 0,	// 待機（次の移動待ち）
		Move,		// 移動中
		Idoling,	// 待機モーション中
		Serif,		// セリフ中
		MoveEat,	// ごはんへ移動中
		Eat,		// 食事中
	}

	// 出現中のごはん
	public class ObjFoodType
	{
		public int iNum;					// 出現番号
		public int iFoodType;				// 種類 1:N 2:R 3:SR
		public GameObject goObj;
		public UISprite uisObj;
		public FoodCtrl foodscriptObj;

		public ObjFoodType(int mNum, int mFoodType, GameObject mgoObj)
		{
			iNum = mNum;
			iFoodType = mFoodType;
			goObj = mgoObj;
			if (null != mgoObj)
			{
				uisObj = mgoObj.GetComponent<UISprite>();
				foodscriptObj = mgoObj.GetComponent<FoodCtrl>();
			}
		}
	}

	// レベル毎のキャラ位置データ
	[System.Serializable]
	public class CharaPosDataType
	{
		public float fXposMin;				// 移動範囲 X
		public float fXposMax;
		public float fYposMin;				// 移動範囲 Y（壁の位置）
		public float fYposMax;
		public float fXPosEatDiff;			// 食事位置の補正
		public float fYPosEatDiff;
		public float fXPosParticleDiff;		// 食事エフェクト位置の補正（0なら食事位置の補正）
		public float fYPosParticleDiff;
		public float fYPosPivotDiff;		// 移動先 Y 下限の補正
		public float fYPosDepth;			// 表示深度の基準 Y
		public Vector3 v3LvUpPos;			// レベルアップ演出の位置
	}
}
