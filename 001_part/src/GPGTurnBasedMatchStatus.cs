public enum GPGTurnBasedMatchStatus
{
	/** iOS native auto-match status */
	AutoMatching = 0,
	
	Active = 1,
	
	/* Deprecated
	 * Users should instead check GPGTurnBasedUserMatchStatus to see if they can play or not
	 * In the future complete will always only mean that the game is done.
	 */
	Complete = 2,
	
	/** Canceled from server */
	Canceled = 3,
	
	/** Time ran out */
	Expired = 4,
	
	/** Deleted by user */
	Deleted = 5
};
