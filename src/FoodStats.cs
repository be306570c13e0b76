/// <summary>
/// What eating one changes; GameController.Eat passes these to PlayerData.ChangeStats.
/// </summary>
public class FoodStats : ItemStats {
	public float healingAmount;
	public float energyAmount;
	public float fulnessAmount;
	public float oxygenAmount;
	public float waterAmount;
}
