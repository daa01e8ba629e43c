/// <summary>
/// The leaderboards.
/// </summary>
public enum LeaderBoardEnum {
	e_0_集めたネジの数,
}
