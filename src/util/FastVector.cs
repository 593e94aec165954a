using System.Collections.Generic;

namespace bririlin.unity.util
{
	/// <summary>
	/// The game's list: elements kept in order, removed by index or by value.
	/// </summary>
	public class FastVector
	{
		List<object> list_ = new List<object>();

		public int Size()
		{
			return list_.Count;
		}

		/// <summary>The element at index, or null outside the list.</summary>
		public object ElementAt(int index)
		{
			return index >= 0 && index < list_.Count ? list_[index] : null;
		}

		public void AddElement(object obj)
		{
			list_.Add(obj);
		}

		public void InsertElementAt(object obj, int index)
		{
			list_.Insert(index, obj);
		}

		public void RemoveElementAt(int index)
		{
			list_.RemoveAt(index);
		}

		/// <summary>Removes the first element equal to obj; the ones after it move up in order.</summary>
		public void RemoveElementFast(object obj)
		{
			list_.Remove(obj);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}
	}
}
