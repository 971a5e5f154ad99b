/*
 * A static keyed event registry, where each key maps to a list of delegates and every user of the
 * same MessageSystem<T> shares that list. Add and Remove both call IsCanAdd first. IsCanAdd also
 * creates an empty list for an unseen key, so the list exists before Add indexes it. The Broadcast
 * overloads, for zero to four arguments, walk the key's list and cast each delegate to the
 * matching Action type. Any handler with a different signature is skipped, so handlers of
 * different arity can share one key. If a handler throws, the exception is logged and the loop
 * goes on to the next handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ETModel
{
	/// <summary>
	/// 消息系统
	/// </summary>
	public class MessageSystem<T>
	{
	
		/// <summary>
		/// 消息Dic
		/// </summary>
		protected static Dictionary<T, List<Delegate>> messageDic = new Dictionary<T, List<Delegate>>();

		/// <summary>
		/// 清空消息
		/// </summary>
		public static void Clear()
		{
			// Every key is dropped, so later Broadcasts log "not registered" until handlers are
			// added again.
			messageDic.Clear();
		}

		/// <summary>
		/// Returns false only when the key already holds a delegate equal to action, and delegate
		/// equality compares both target and method. The Remove overloads read false as
		/// "registered".
		/// </summary>
		public static bool IsCanAdd(T key, Delegate action)
		{
			List<Delegate> delegates;
			if (messageDic.TryGetValue(key, out delegates))
			{
				if (delegates == null || delegates.Count == 0)
				{
					return true;
				}

				foreach (Delegate d in delegates)
				{
					if (d == action)
					{
						return false;
					}
				}
			}
			else
			{
				// Creating the list here is what lets Add index messageDic[key] directly; a Remove
				// of an unregistered action also leaves this empty list behind.
				messageDic[key] = new List<Delegate>();
			}

			return true;
		}

		/// <summary>
		/// Drops every handler for the key at once; a later Broadcast on that key then logs an
		/// error instead of doing nothing.
		/// </summary>
		public static void Remove(T key)
		{
			if (messageDic.ContainsKey(key))
			{
				messageDic.Remove(key);
			}
			else
			{
				Debug.LogError("事件注销失败,事件没有注册 " + key);
			}
		}

		#region 无参无返回

		public static void Add(T key, Action action)
		{
			if (IsCanAdd(key, action))
			{
				messageDic[key].Add(action);
			}
			else
			{
				Debug.LogError("事件注册失败,事件已经注册 " + key);
			}
		}

		/// <summary>
		/// List.Remove takes out only the first delegate equal to action.
		/// </summary>
		public static void Remove(T key, Action action)
		{
			if (!IsCanAdd(key, action))
			{
				messageDic[key].Remove(action);
			}
			else
			{
				Debug.LogError("事件注销失败,事件没有注册 " + key);
			}
		}

		public static void Broadcast(T key)
		{
			List<Delegate> list;
			if (messageDic.TryGetValue(key, out list))
			{
				// Count is read again on each pass, so a handler added during the broadcast is
				// also called in the same pass.
				for (int i = 0; i < list.Count; i++)
				{
					try
					{
						// The "as" cast gives null for a delegate of another signature, and
						// ?.Invoke skips it without logging. For example, an Action<float> on this
						// key is never called by Broadcast(key).
						Action action = list[i] as Action;
						action?.Invoke();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
			else
			{
				Debug.LogError("事件派发失败,事件没有注册 " + key);
			}
		}
		#endregion
        

		#region 一个参数不返回

		public static void Add<T1>(T key, Action<T1> action)
		{
			if (IsCanAdd(key, action))
			{
				messageDic[key].Add(action);
			}
			else
			{
				Debug.LogError("事件注册失败,事件已经注册 " + key);
			}
		}

		public static void Remove<T1>(T key, Action<T1> action)
		{
			if (!IsCanAdd(key, action))
			{
				messageDic[key].Remove(action);
			}
			else
			{
				Debug.LogError("事件注销失败,事件没有注册 " + key);
			}
		}

		public static void Broadcast<T1>(T key, T1 t1)
		{
			List<Delegate> list;
			if (messageDic.TryGetValue(key, out list))
			{
				for (int i = 0; i < list.Count; i++)
				{
					try
					{
						// T1 is inferred from the argument, so Broadcast(key, 1f) reaches
						// Action<float> handlers but not Action<int> ones.
						Action<T1> action = list[i] as Action<T1>;
						action?.Invoke(t1);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
			else
			{
				// Unlike the other overloads, a missing key only logs a warning here.
				Debug.LogWarning("事件派发失败,事件没有注册 " + key);
			}
		}
		#endregion

		#region 二个参数

		public static void Add<T1, T2>(T key, Action<T1, T2> action)
		{
			if (IsCanAdd(key, action))
			{
				messageDic[key].Add(action);
			}
			else
			{
				Debug.LogError("事件注册失败,事件已经注册 " + key);
			}
		}

		public static void Remove<T1, T2>(T key, Action<T1, T2> action)
		{
			if (!IsCanAdd(key, action))
			{
				messageDic[key].Remove(action);
			}
			else
			{
				Debug.LogError("事件注销失败,事件没有注册 " + key);
			}
		}

		public static void Broadcast<T1, T2>(T key, T1 t1, T2 t2)
		{
			List<Delegate> list;
			if (messageDic.TryGetValue(key, out list))
			{
				for (int i = 0; i < list.Count; i++)
				{
					try
					{
						Action<T1, T2> action = list[i] as Action<T1, T2>;
						action?.Invoke(t1, t2);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
			else
			{
				Debug.LogError("事件派发失败,事件没有注册 " + key);
			}
		}

		#endregion
		#region 三个参数

		public static void Add<T1, T2, T3>(T key, Action<T1, T2, T3> action)
		{
			if (IsCanAdd(key, action))
			{
				messageDic[key].Add(action);
			}
			else
			{
				Debug.LogError("事件注册失败,事件已经注册 " + key);
			}
		}

		public static void Remove<T1, T2, T3>(T key, Action<T1, T2, T3> action)
		{
			if (!IsCanAdd(key, action))
			{
				messageDic[key].Remove(action);
			}
			else
			{
				Debug.LogError("事件注销失败,事件没有注册 " + key);
			}
		}

		public static void Broadcast<T1, T2, T3>(T key, T1 t1, T2 t2, T3 t3)
		{
			List<Delegate> list;
			if (messageDic.TryGetValue(key, out list))
			{
				for (int i = 0; i < list.Count; i++)
				{
					try
					{
						Action<T1, T2, T3> action = list[i] as Action<T1, T2, T3>;
						action?.Invoke(t1, t2, t3);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
			else
			{
				Debug.LogError("事件派发失败,事件没有注册 " + key);
			}
		}

		#endregion

		#region

		public static void Add<T1, T2, T3, T4>(T key, Action<T1, T2, T3, T4> action)
		{
			if (IsCanAdd(key, action))
			{
				messageDic[key].Add(action);
			}
			else
			{
				Debug.LogError("事件注册失败,事件已经注册 " + key);
			}
		}

		public static void Remove<T1, T2, T3, T4>(T key, Action<T1, T2, T3, T4> action)
		{
			if (!IsCanAdd(key, action))
			{
				messageDic[key].Remove(action);
			}
			else
			{
				Debug.LogError("事件注销失败,事件没有注册 " + key);
			}
		}

		public static void Broadcast<T1, T2, T3, T4>(T key, T1 t1, T2 t2, T3 t3, T4 t4)
		{
			List<Delegate> list;
			if (messageDic.TryGetValue(key, out list))
			{
				for (int i = 0; i < list.Count; i++)
				{
					try
					{
						Action<T1, T2, T3, T4> action = list[i] as Action<T1, T2, T3, T4>;
						action?.Invoke(t1, t2, t3, t4);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
			else
			{
				Debug.LogError("事件派发失败,事件没有注册 " + key);
			}
		}
		#endregion
	}
}
