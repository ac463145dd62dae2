/*
 * Static helpers of the MyRoom cat scene. addListLastFood puts a food prefab in the room and
 * appends it to the list with its number; its BtnMng sends that number to SM_MyRoom.setFoodEat
 * when tapped. setParrent places an object (or the last food of the list) under a parent at a
 * scale and local position. getFoodTargetNum finds a food's index in the list by its number (-1
 * if gone). getTwpDurationTime turns a walk's length into tween seconds: 400 units at 1/80 take
 * 5 s. ctrlOnOffSpriteAndCol / ctrlOnOffLabelColor grey out and lock a button, or restore it.
 */
using System.Collections.Generic;
using UnityEngine;
using MyBtnLib;

namespace MyRoomLib
{
	public class MyRoomMethod : MonoBehaviour
	{
		static readonly Color32 colOn = new Color32(255, 255, 255, 255);
		static readonly Color32 colOff = new Color32(100, 100, 100, 255);

		#region Food

		// ごはんを生成してリストの最後に追加
		public static void addListLastFood(ref List<ObjFoodType> mListFood, int mNum, int mFoodType, string mPrefabPath)
		{
			GameObject goFood = MyLib.MyMethod.setInstantiate(mPrefabPath);

			// タップ → SceneManager.setFoodEat( {出現番号} )
			BtnMethod.SetBtnTarget(ref goFood, BtnData.EnumBtnTarget.Tag_SceneManager);
			BtnMethod.SetBtnFunction(ref goFood, "setFoodEat", new string[] { mNum.ToString() });

			mListFood.Add(new ObjFoodType(mNum, mFoodType, goFood));
		}

		// 出現番号からリストの位置を取得
		public static int getFoodTargetNum(ref List<ObjFoodType> mListFood, int mNum)
		{
			for (int i = 0; i < mListFood.Count; i++)
			{
				if (mListFood[i].iNum == mNum)
				{
					return i;
				}
			}
			return -1;
		}

		#endregion

		#region Transform

		public static void setParrent(ref GameObject mgoObj, ref GameObject mgoParent, Vector3 mv3Scale, Vector3 mv3LocalPos)
		{
			MyLib.MyMethod.setParrent(ref mgoObj, ref mgoParent, mv3Scale, mv3LocalPos);
		}

		// リストの最後のごはんを配置
		public static void setParrent(ref List<ObjFoodType> mListFood, ref GameObject mgoParent, Vector3 mv3Scale, Vector3 mv3LocalPos)
		{
			GameObject goFood = mListFood[mListFood.Count - 1].goObj;
			setParrent(ref goFood, ref mgoParent, mv3Scale, mv3LocalPos);
		}

		// 移動距離 × 速度係数 = 移動時間
		public static float getTwpDurationTime(float mFromX, float mToX, float mFromY, float mToY, float mSpeed)
		{
			float fDistance = Mathf.Sqrt((mToX - mFromX) * (mToX - mFromX) + (mToY - mFromY) * (mToY - mFromY));
			return fDistance * mSpeed;
		}

		#endregion

		#region UI

		public static void setDepth(UISprite muisObj, int mDepth)
		{
			muisObj.depth = mDepth;
		}

		// ボタンの有効・無効（無効はグレー＆タップ不可）
		public static void ctrlOnOffSpriteAndCol(bool mOn, UISprite muisBtn, BoxCollider mbcBtn)
		{
			muisBtn.color = mOn ? colOn : colOff;
			mbcBtn.enabled = mOn;
		}

		public static void ctrlOnOffLabelColor(bool mOn, UILabel muilBtn)
		{
			muilBtn.color = mOn ? colOn : colOff;
		}

		#endregion
	}
}
