/*
 * A static object pool keyed by runtime type. Fetch dequeues a recycled instance of that exact
 * type, or else creates one with Activator.CreateInstance, which needs a parameterless
 * constructor. Recycle enqueues the object under its GetType(). IsEnable only switches debug
 * logging on and off.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ETModel
{
	public class Pool
	{
		public static bool IsEnable = false;
		
		protected static readonly Dictionary<Type, Queue> dictionary = new Dictionary<Type, Queue>();
		
		public static object Create(Type type)
		{
			if (IsEnable) Log.Debug($"========================================ETModel Activator.CreateInstance : {type}");
			return Activator.CreateInstance(type);
		}

		public static object Fetch(Type type)
		{
            object obj;
			Queue queue;
			if (dictionary.TryGetValue(type, out queue))
			{
				if (queue.Count > 0)
				{
					if (IsEnable) Log.Debug($"========================================ETModel Fetch : {type}");
					obj = queue.Dequeue();
				}
				else
				{
					obj = Create(type);
				}
			}
			else
			{
				obj = Create(type);
			}

			return obj;
		}
		
		public static T Fetch<T>() where T : class, new()
		{
			return (T) Fetch(typeof(T));
		}

		public static void Recycle<T>(IList<T> obj)
		{
			Type type = obj.GetType();
			if (IsEnable) Log.Debug($"========================================ETModel Recycle : {type}");
			// The list overload empties the list before pooling it, so fetched lists start empty;
			// plain Recycle stores objects unchanged.
			obj.Clear();
			Queue queue;
			if (!dictionary.TryGetValue(type, out queue))
			{
				queue = new Queue();
				dictionary.Add(type, queue);
			}
			queue.Enqueue(obj);
        }

		public static void Recycle(object obj)
		{
			// The key is the runtime type, so a recycled derived object is never returned by a
			// Fetch of its base type.
			Type type = obj.GetType();
			if (IsEnable) Log.Debug($"========================================ETModel Recycle : {type}");
			Queue queue;
			if (!dictionary.TryGetValue(type, out queue))
			{
				queue = new Queue();
				dictionary.Add(type, queue);
			}
			queue.Enqueue(obj);
		}
		
		public static void Clear()
		{
			dictionary.Clear();
		}
	}
}
