/*
 * A key and its value as one serializable entry, so that a list of them can hold what a
 * dictionary would in serialized data.
 */
using System;

[Serializable]
public class SerializableKeyValuePair<T1, T2>
{
	public T1 Key;
	public T2 Value;
}
