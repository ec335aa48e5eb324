/// <summary>
/// Status of a turn-based participant, from Unknown (-1) to Unresponsive (6).
/// </summary>
public enum GPGTurnBasedParticipantStatus
{
    Unknown = -1,
    NotInvited = 0,
    Invited = 1,
    Joined = 2,
    Declined = 3,
    Left = 4,
    Finished = 5,
    Unresponsive = 6
};
