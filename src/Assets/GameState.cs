/// <summary>
/// Enumeration of four named game states, valued 0 to 3 in declared order.
/// </summary>
public enum GameState
{
	Store,
	Gameplay,
	Rebriefing,
	Pause
}
