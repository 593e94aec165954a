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

		public object ElementAt(int index)
		{
			return list_[index];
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

		/// <summary>Removes the first element equal to obj; the last element takes its place.</summary>
		public void RemoveElementFast(object obj)
		{
			int i = list_.IndexOf(obj);
			if (i < 0)
			{
				return;
			}
			list_[i] = list_[list_.Count - 1];
			list_.RemoveAt(list_.Count - 1);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}
	}
}
