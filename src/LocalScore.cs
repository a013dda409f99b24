/// <summary>
/// One entry of a level's local score list, saved by Util.saveLocalScores.
/// </summary>
public class LocalScore {

	public string aliasName;
	public int score;
}
