/** Maps to the LeaderboardVariant.TIME_SPAN_* */ public enum GPGLeaderboardTimeScope  {
		Unknown = -1,
		Today = 1,
		ThisWeek = 2,
		AllTime = 3,
	};
