/// <summary>
/// Contract for enemies covering movement, attacking, a distance measure and a wake check.
/// </summary>
public interface enemy
{
	void moveAround();
	void attackPlayer();
	float manhattanDis();
	bool awakeCheck();
}
