/// <summary>
/// Result of a turn-based participant, from Win (0) to Disagreed (5).
/// </summary>
public enum GPGTurnBasedParticipantResultStatus
{
    Win = 0,
    Loss = 1,
    Tie = 2,
    None = 3,
    Disconnect = 4,
    Disagreed = 5
};
