/// <summary>
/// Where a piece of clothing is worn; one piece a slot.
/// </summary>
public enum Slot {
	head,
	body,
	hand,
	lags,
	steps
}
