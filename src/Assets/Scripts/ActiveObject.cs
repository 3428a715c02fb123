/// <summary>
/// Contract for objects that can be switched on and off, where active() and deactive() each return
/// a bool.
/// </summary>
public interface ActiveObject
{
	bool active();
	bool deactive();
}
