/*
 * Runs a one-time gift mission whose progress is one character at an index of a string kept by
 * PPManager: '0' launches the mission and stores '1', and a later completion turns '1' into '2'
 * and calls the registered callback with the index. GiftMissionChallenge or
 * Check_GiftMissionChallenge must first load the key, index and string into the three fields.
 * Callback_CompleteGiftMission then reads those fields and clears them along with the callback.
 * Completion is tried when the app resumes, when the iOS share notification reports done, and at
 * once for the None mission type.
 */
using UnityEngine;
using MyLib;

public class GiftControl : ExtendedMonoBehaviour 
{
	int iPrefsIndex = 0;
	string stPrefsKey = string.Empty;
	string stPrefsData = string.Empty;

	void iOSShareCallback(Notification aData)
	{
	//	우선 옵저버를 해제시켜 버그 방지
		NotificationCenter.DefaultCenter.RemoveObserver(this, "iOSShareCallback");
		
		Debug.Log("--- isDone : "+aData.data["isDone"]+" ---");
		
		// The cast needs a bool under isDone. A false value leaves the index at '1' with the
		// fields still loaded, so the next resume can still complete it.
		if ((bool)aData.data["isDone"]) {
			Callback_CompleteGiftMission();
		}
	}

	public void GiftMissionChallenge(EventCallback_Int callback, string mPPKeyName, int mPrefsIndex, enumGiftMissionType mGiftMissionType)
	{
		SetPrefsData(mPPKeyName, mPrefsIndex);
		
		Delete_Evcallbacks_Int();
		Evcallbacks_Int += callback;
		
		// 선물상자무늬 확성기가 노출되기 전이라면
		if(stPrefsData[iPrefsIndex].CompareTo('0')==0)
		{
			// 확성기 노출시키기 전 선물상자 진행상태 기록
			SavePrefsData('1');

		//	iOS에서 Share 다이얼로그 호출 시 Share여부 파악하기 위해 옵저버 등록
			NotificationCenter.DefaultCenter.AddObserver(this,"iOSShareCallback");
			
			// The '1' is saved before the mission opens. If the share sheet or browser pauses the
			// app, the resume handler then finds '1' and completes the mission.
			GiftMissionList(mGiftMissionType);
		}
		// 선물상자 도전 성공 상태
		else if (stPrefsData[iPrefsIndex].CompareTo('1')==0)
		{
			Callback_CompleteGiftMission();
		}
		// 알 수 없는 상황
		else 
		{
			// Any other character, such as '2' for an index already rewarded, drops the callback
			// and clears the fields without calling it.
			Delete_Evcallbacks_Int();
			ResetPrefsData();
		}
	}
	public void Check_GiftMissionChallenge(EventCallback_Int callback, string mPPKeyName, int mPrefsIndex)
	{
		SetPrefsData(mPPKeyName, mPrefsIndex);
		
		Delete_Evcallbacks_Int();
		Evcallbacks_Int += callback;

		 if (stPrefsData[iPrefsIndex].CompareTo('1')==0)
		{
			Callback_CompleteGiftMission();
		}
		 
		 // 알 수 없는 상황
		 else 
		 {
			 Delete_Evcallbacks_Int();
			 ResetPrefsData();
		 }
	}
	
	/// <summary>
	/// Example: a stored string "0212" gives {false, true, false, true}, and an empty string gives
	/// an empty array.
	/// </summary>
	public bool[] Check_GiftMissionChallengeData(string mPPKeyName)
	{
		string stGiftMission = PPManager.instance.GetString(mPPKeyName, string.Empty);
		
		bool[] mRetValue = new bool[stGiftMission.Length];
		
		for (int i = 0 ; i < stGiftMission.Length; i++)
		{
			mRetValue[i] = (stGiftMission[i].CompareTo('2')==0)?true:false;
		}
		
		return mRetValue;
	}
	
	void SetPrefsData(string mPPKeyName, int mPrefsIndex)
	{
		stPrefsData = PPManager.instance.GetString(mPPKeyName, string.Empty);
		stPrefsKey = mPPKeyName;
		iPrefsIndex = mPrefsIndex;
	}
	void SavePrefsData(char CompleteType)
	{
		PPManager.instance.SetStringArrayPrefs (stPrefsKey, iPrefsIndex, CompleteType.ToString());
	
		// The field copy is changed too, so the checks that follow in Callback_CompleteGiftMission
		// see the new character without reloading.
		MyMethod.StringChangeArray(ref stPrefsData, iPrefsIndex, CompleteType);
	}
	
	void GiftMissionList(enumGiftMissionType mGMType)
	{
		switch (mGMType) 
		{
			case enumGiftMissionType.None:
			Callback_CompleteGiftMission();
			break;
			
			case enumGiftMissionType.OfficialTwitterFollow:
			SocialManager.Instance.OpenURL_OfficialTwitter();
			break;
			
			case enumGiftMissionType.Share_SNS_Default:
			SocialManager.Instance.call_SNS_Default();
			break;
		
			case enumGiftMissionType.Share_SNS_ScreenShot:
			SocialManager.Instance.call_SNS_SS_Default();
			break;
		}
	}

	void Callback_CompleteGiftMission()
	{
		// Returns when no attempt is loaded, for example on a resume after ResetPrefsData, so no
		// index is read from an empty string.
		if(string.IsNullOrEmpty(stPrefsData)==true)
		{
			return;
		}

		// Both the '1' state and a callback are needed. Without a callback the state stays '1',
		// but the fields are still cleared below.
		if (stPrefsData[iPrefsIndex].CompareTo('1')==0 && Evcallbacks_Int != null)
		{
			SavePrefsData('2');
			
			Evcallbacks_Int(iPrefsIndex);
		}
		
		Delete_Evcallbacks_Int();
		ResetPrefsData();
	}

	void ResetPrefsData()
	{
		iPrefsIndex = 0;
		stPrefsKey = string.Empty;
		stPrefsData = string.Empty;
	}
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) 
		{
		}
		else 
		{
			Callback_CompleteGiftMission();
		}
	}
	
}
