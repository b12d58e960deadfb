/*
 * A growable array whose capacity stays a multiple of three, going from 0 to 6, then 15, then 33
 * (twice plus three, rounded down); Clear only resets the count.
 */
using System;

public class UIVEList<T>
{
	int size;
	T[] data;
	
	public UIVEList()
	{
		size = 0;
		data = new T[0];
	}
	
	public int Count { 
		get { return size; }
	}
	
	public void Add(T item)
	{
		
		if (data.Length < size + 1)
		{
			int oldSize = data.Length;
			int newSize = Math.Max(oldSize * 2, 3) + 3;
			
			newSize = newSize - (newSize % 3);
			Array.Resize(ref data, newSize);
		}
		
		data[size] = item;
		size++;			
	}
	
	public T[] ToArray()
	{
		if (data.Length != size)
		{
			// The internal buffer itself is returned, so a later Add writes into it until a
			// resize; e.g. Count 7 in capacity 15 returns 15 items, the last eight copying the
			// seventh.
			if (data.Length - size < 30 && size > 1)
			{
				for (int i = size; i < data.Length; ++i)
				{
					data[i] = data[size - 1];
				}
			}
			else
			{
				Array.Resize(ref data, size);
			}
		}
		return data;
	}
	
	public void Clear()
	{
		size = 0;
	}
}
