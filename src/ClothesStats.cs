/// <summary>
/// Worn in its slot; raises the stat maxima and the warm resistance.
/// </summary>
public class ClothesStats : ItemStats {
	public Slot slot;
	public float AddHealth;
	public float AddEnergy;
	public float AddWarm;
	public float WarmCoaf;
}
