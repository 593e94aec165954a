namespace bririlin.serializable
{
	/// <summary>
	/// The base of the objects kept in the player's save.
	/// </summary>
	public class SerializableObject
	{
	}
}
