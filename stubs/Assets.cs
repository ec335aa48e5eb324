// Stand-ins for outside scripts of the project's scenes (the chat, the path mover, the room menu):
// the code uses nothing of them but enabled.
using UnityEngine;

public class MultiplayerChat : MonoBehaviour { }
public class hoMove : MonoBehaviour { }
public class RoomMultiplayerMenu : MonoBehaviour { }
