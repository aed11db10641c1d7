using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	/// <summary>
	/// 支持同键多值操作的词典
	/// </summary>
	/// <typeparam name="TKey">键类型</typeparam>
	/// <typeparam name="TValue">值类型</typeparam>
	public class MultiMap<TKey, TValue>
	{
		/// <summary>
		/// Each key maps to a list that is created on first use; a key may hold duplicate values.
		/// </summary>
		private Dictionary<TKey, List<TValue>> _dictionary = new Dictionary<TKey, List<TValue>>();

		/// <summary>
		/// 添加一个键-值对
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public void Add(TKey key, TValue value)
		{
			List<TValue> _list;
			if (_dictionary.TryGetValue(key, out _list))
			{
				_list.Add(value);
				return;
			}
			_list = new List<TValue>();
			_list.Add(value);
			_dictionary[key] = _list;
		}

		/// <summary>
		/// 获取包含的键集合
		/// </summary>
		public IEnumerable<TKey> Keys
		{
			get { return _dictionary.Keys; }
		}

		/// <summary>
		/// 是否包含指定键
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool ContainsKey(TKey key)
		{
			return _dictionary.ContainsKey(key);
		}

		/// <summary>
		/// 获取指定键的值集合，索引器
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public List<TValue> this[TKey key]
		{
			get
			{
				List<TValue> _list;
				if (!_dictionary.TryGetValue(key, out _list))
				{
					_list = new List<TValue>();
					_dictionary[key] = _list;
				}
				return _list;
			}
		}

		/// <summary>
		/// 移除指定键,返回成功与否
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Remove(TKey key)
		{
			return _dictionary.ContainsKey(key) && _dictionary.Remove(key);
		}
	}

	/// <summary>
	/// 简单的单件基类
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class Singleton<T> where T : new()
	{
		private static object _lock = new object();
		private static T _instance;

		public static T GetSingleton()
		{
			if (_instance == null)
			{
				lock (_lock)
				{
					if (_instance == null)
					{
						_instance = new T();
					}
				}
			}
			return _instance;
		}

		public static T singleton
		{
			get { return GetSingleton(); }
		}
	}
}
