using System;

/// <summary>
/// A message between the two players of a multiplayer round, sent as bytes by Util.ObjectToByteArray.
/// </summary>
[Serializable]
public class MultiplayerData {

	public string tag;
	public string message;
}

/// <summary>
/// An entry of the score list that Util.ListToByteArray sends.
/// </summary>
[Serializable]
public class MultiplayerScoreData {
}
