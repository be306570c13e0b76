/// <summary>
/// Play is the state at start; stats drain only in it.
/// </summary>
public enum GameState {
	Play,
	Pause
}
