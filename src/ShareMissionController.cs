/*
 * Tracks a share mission as one character at a chosen index of a PPManager string.
 * SetShareMissionInitData loads the key, index and string, reports the character as 0 to 3 or -1,
 * and must run before the other calls. StartShareMission turns '0' into '1' and opens a share
 * sheet. ShareMissionComplete turns '1' into '2', runs the callbacks and clears the fields, and it
 * runs on resume and on the iOS notification. MissionCancel marks an unstarted '0' as '3'.
 */
using UnityEngine;
using System.Collections;

public class ShareMissionController : ExtendedMonoBehaviour 
{
	string stPPKeyName = string.Empty;
	string stPPData = string.Empty;
	int iPPKeyIndex = -1;

	void SetPrefsData(char mData)
	{
		MyLib.MyMethod.StringChangeArray(ref stPPData, iPPKeyIndex, mData);
		
		PPManager.instance.SetString(stPPKeyName, stPPData, true);
	}

	public void DeleteMissionInitData()
	{
		stPPKeyName = string.Empty;
		stPPData = string.Empty;
		iPPKeyIndex = -1;
	}

	public int SetShareMissionInitData(string mPPKeyName, int mPPKeyIndex)
	{
		stPPKeyName = mPPKeyName;
		iPPKeyIndex = mPPKeyIndex;
		
		stPPData = PPManager.instance.GetString(mPPKeyName, string.Empty);
		
		// The stored string must be longer than mPPKeyIndex for this lookup.
		if (stPPData[iPPKeyIndex].CompareTo('0')==0)
		{
			return 0;
		}
		else if (stPPData[iPPKeyIndex].CompareTo('1')==0)
		{
			return 1;
		}
		else if (stPPData[iPPKeyIndex].CompareTo('2')==0)
		{
			return 2;
		}
		else if (stPPData[iPPKeyIndex].CompareTo('3')==0)
		{
			return 3;
		}
		return -1;
	}
	
	public void MissionCancel()
	{
		// -1 means no mission is loaded, as after DeleteMissionInitData.
		if (0 > iPPKeyIndex) 
		{
			return;
		}
		
		if (stPPData[iPPKeyIndex].CompareTo('0')==0) 
		{
			SetPrefsData('3');
		}
		
		DeleteMissionInitData();
	}
	
	public void StartShareMission(EventCallback MissionCompleteCallback, string mShareText = "", string mSharePicture = "")
	{

	//	iOS에서 Share 다이얼로그 호출 시 Share여부 파악하기 위해 옵저버 등록
		NotificationCenter.DefaultCenter.AddObserver(this,"iOSShareCallback");
		
		// 미션완료 콜백함수 등록
		
		AddEventCallback(MissionCompleteCallback, true);

		if (stPPData[iPPKeyIndex].CompareTo('0')==0)
		{
			SetPrefsData('1');
			
			// With no text the default share opens. Text alone goes to call_SNS with 0, and text
			// with a picture passes both.
			if(string.IsNullOrEmpty(mShareText)==true)
			{
				SocialManager.Instance.call_SNS_Default();
			}
			else if (string.IsNullOrEmpty(mSharePicture)==true)
			{
				SocialManager.Instance.call_SNS(0, mShareText);
			}
			else 
			{
				SocialManager.Instance.call_SNS(mSharePicture, mShareText);
			}
		}
		else if (stPPData[iPPKeyIndex].CompareTo('1')==0)
		{
			ShareMissionComplete();
		}
	}
	
	void iOSShareCallback(Notification aData)
	{
		//	우선 옵저버를 해제
		NotificationCenter.DefaultCenter.RemoveObserver(this, "iOSShareCallback");
		
		Debug.Log("--- isDone : "+aData.data["isDone"]+" ---");
		
		// The isDone value is not checked here, so any notification moves '1' to '2'.
		ShareMissionComplete();
		
	}

	System.Collections.IEnumerator IE_ShareMissionComplete()
	{
		yield return new WaitForSeconds(5.0f);
		ShareMissionComplete();
	}
	
	public void ShareMissionComplete()
	{
		// Makes resume calls return early when no mission is loaded (index -1) or the string is
		// too short for the index.
		if (0 > iPPKeyIndex || iPPKeyIndex >= stPPData.Length)
		{
			return;
		}

		if (stPPData[iPPKeyIndex].CompareTo('1')==0)
		{
			SetPrefsData('2');
			
			if (Evcallbacks != null)
			{
				Evcallbacks();
			}
			Delete_ALLEvcallbacks();
	
			DeleteMissionInitData();
		}
	}
	
	void OnApplicationPause(bool pauseStatus) 
	{

		if (pauseStatus) 
		{
			Debug.Log("applicationWillResignActive or onPause");
		} 
		else 
		{
			ShareMissionComplete();
		}
	}
}
