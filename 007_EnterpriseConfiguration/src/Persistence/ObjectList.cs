/*
 * Holds the items of a subset's collection property in a List<T>. Through the non-generic base
 * class, code that knows the item type only as a Type can still enumerate the items as objects and
 * add to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Configuration.Persistence
{
	/// <summary>
	/// The list that a subset object holds in a collection property, readable without knowing its item type.
	/// </summary>
	[Serializable]
	public abstract class ObjectList : IEnumerable<object>
	{
		protected ObjectList(Type elementType)
		{
			ElementType = elementType;
		}

		public Type ElementType { get; }

		/// <summary>
		/// Both enumerator interfaces are implemented explicitly and go through GetObjects, so the
		/// untyped view boxes value-type items as it yields them.
		/// </summary>
		IEnumerator<object> IEnumerable<object>.GetEnumerator()
		{
			return GetObjects().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetObjects().GetEnumerator();
		}

		/// <summary>
		/// Internal, so only code in this assembly can add untyped items.
		/// </summary>
		internal abstract void AddObject(object item);

		protected abstract IEnumerable<object> GetObjects();
	}

	/// <summary>
	/// The list of <typeparamref name="T"/> that a subset object holds in a collection property.
	/// </summary>
	[Serializable]
	public sealed class ObjectList<T> : ObjectList, IList<T>
	{
		private readonly List<T> _items = new List<T>();

		public ObjectList()
			: base(typeof(T))
		{
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public T this[int index]
		{
			get { return _items[index]; }
			set { _items[index] = value; }
		}

		public void Add(T item)
		{
			_items.Add(item);
		}

		public void Insert(int index, T item)
		{
			_items.Insert(index, item);
		}

		public bool Remove(T item)
		{
			return _items.Remove(item);
		}

		public void RemoveAt(int index)
		{
			_items.RemoveAt(index);
		}

		public void Clear()
		{
			_items.Clear();
		}

		public bool Contains(T item)
		{
			return _items.Contains(item);
		}

		public int IndexOf(T item)
		{
			return _items.IndexOf(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			_items.CopyTo(array, arrayIndex);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		internal override void AddObject(object item)
		{
			// The cast throws InvalidCastException for an item that is not a T, and a null item
			// passes only when T can hold null.
			_items.Add((T)item);
		}

		protected override IEnumerable<object> GetObjects()
		{
			return _items.Cast<object>();
		}
	}
}
