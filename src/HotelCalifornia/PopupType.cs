/*
 * What the ticket popup (PopUp_Ticket) offers for the stage chosen: play it for a ticket or for
 * free, restart the stage left midway, or say that tickets are lacking (its shop button shows only
 * for DontEnough, 5).
 */
namespace HotelCalifornia
{
	public enum PopupType
	{
		PlayStage = 0,		// チケットを使って遊ぶ
		PlayFreeStage = 1,	// 無料で遊ぶ（チュートリアル・読み返し・エンディング）
		Restart = 2,		// 中断したステージを再開
		Disable = 3,		// ホームで中断中のステージを選んだ
		Tutorial = 4,		// 別のステージを選ぶと中断中のステージは消える
		DontEnough = 5,		// チケットが足らない
	}
}
