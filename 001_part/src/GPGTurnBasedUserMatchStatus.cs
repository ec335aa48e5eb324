/// <summary>
/// Where the match stands for this user, as opposed to the match as a whole.
/// </summary>
public enum GPGTurnBasedUserMatchStatus
{
	/** Already invited to a game by user (iOS) */
	Invited = 0,
	
	/** Multiple Invites, still waiting for your turn */
	AwaitingTurn = 1,
	
	/** You have a match waiting for a turn */
	YourTurn = 2,
	
	/** The match is complete for this user */
	MatchCompleted = 3,
};
