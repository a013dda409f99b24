using Prime31;

/// <summary>
/// Talks to the opponent that the main menu chose (Util.playerId) during a multiplayer round.
/// </summary>
public class MultiPlayerManager {

	public static MultiPlayerManager Instance = new MultiPlayerManager();

	/// <summary>
	/// Tells the opponent that this player's round began, as GameScene tells it the round ended.
	/// </summary>
	public void MultiplayerStarted(){
		MultiplayerData mpData = new MultiplayerData();
		mpData.tag = "Start";
		GPGMultiplayer.sendReliableRealtimeMessage(Util.playerId,Util.ObjectToByteArray(mpData));
		Util.sentMultiPlayerStart = true;
	}
}
