/*
 * The small enums the scenes, popups and managers share: where MainSceneManager.InstantiateObj
 * hangs a prefab (InstPos), the story being played (enumGameMode), the text language
 * (enumLanguage), what a gallery "opened" popup shows (enumOpenType), the present missions
 * (enumGiftMissionType), the sound channels (enumSoundType), the paid shop's events
 * (ShopEventEnum), a failed purchase (IAPErrorCallBack) and the title's download results
 * (AssetBundleCallback).
 */

/// <summary>
/// 生成場所（シーンのアンカー）
/// </summary>
public enum InstPos
{
	Middle,
	Bottom,
	UIRoot,
	Top,
}

/// <summary>
/// ゲームモード
/// </summary>
public enum enumGameMode
{
	None,
	Error,
	MainStory,		// 本編
	SideStory,		// 特別な新章
}

/// <summary>
/// 言語
/// </summary>
public enum enumLanguage
{
	Japanese,
	English,
	ChineseTraditional,
}

/// <summary>
/// 解放ポップアップの種類（PopUp_ContentsOpen）
/// </summary>
public enum enumOpenType
{
	Readback,		// 読み返し
	Profile,		// プロフィール
	Still,			// スチル
	BGM,			// BGM
}

/// <summary>
/// プレゼントのミッション（GiftControl）
/// </summary>
public enum enumGiftMissionType
{
	None,						// そのまま達成
	OfficialTwitterFollow,		// 公式アカウントをフォロー
	Share_SNS_Default,			// SNSで共有
	Share_SNS_ScreenShot,		// SNSでスクリーンショットを共有
	Follow = OfficialTwitterFollow,	// プレゼント画面の1つ目
	Share = Share_SNS_Default,		// プレゼント画面の2つ目
}

/// <summary>
/// サウンドの種類
/// </summary>
public enum enumSoundType
{
	BGM,
	SE,
	VOICE,
}

/// <summary>
/// 課金ショップのイベント
/// </summary>
public enum ShopEventEnum
{
	Close,				// 閉じるボタン押下
	RefreshHeader,		// ヘッダー部更新
	SpecialStoryAbout,	// 特別な新章ってなあに？
}

/// <summary>
/// 課金の失敗理由
/// </summary>
public enum IAPErrorCallBack
{
	NET_FLAT,			// 通信できない
	PURCHASE_FAILED,	// それ以外の失敗
}

/// <summary>
/// タイトルの追加データ確認の結果（GameLoading）
/// </summary>
public enum AssetBundleCallback
{
	LoadMyPage,			// ホームへ
	ShowErrorInternet,	// 通信エラー
}
