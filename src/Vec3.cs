namespace game
{
	/// <summary>
	/// A position in world units: x_ right, z_ up the map, y_ height.
	/// </summary>
	public class Vec3
	{
		public float x_;
		public float y_;
		public float z_;

		public Vec3()
		{
		}

		public Vec3(float x, float y, float z)
		{
			x_ = x;
			y_ = y;
			z_ = z;
		}

		public void Set(Vec3 v)
		{
			x_ = v.x_;
			y_ = v.y_;
			z_ = v.z_;
		}
	}
}
