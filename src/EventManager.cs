/*
 * A global event bus that maps each event name to one multicast Handler delegate. AddListener adds
 * a callback to that name's chain and skips one that is already there. RemoveListener takes a
 * callback out and drops the name once its chain is empty. Dispatch calls every callback on the
 * name's chain, passing the optional argument. The shared instance comes from the inherited
 * SingletonTemplate inst.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : SingletonTemplate<EventManager>
{
	/// <summary>
	/// Holds one entry per event name. The value is the combined multicast delegate for that name,
	/// not a list of delegates.
	/// </summary>
	private Dictionary<string, Handler> _objectActions = new Dictionary<string, Handler>();

	/// <summary>
	/// 增加监听
	/// </summary>
	/// <param name="_eventCommandName">事件名字_事件名字,是一一对应的。</param>
	/// <param name="_callback">回调函数.</param>
	public void AddListener(string _eventCommandName, Handler _callback)
	{
		// A null callback is ignored, so no entry is ever created just by passing null.
		if (_callback == null)
		{
			return;
		}

		Handler objectAction;
		//检查是否存在指定事件的字典
		if (_objectActions.TryGetValue(_eventCommandName, out objectAction))
		{
			//检查是否存在同样的的回调函数
			bool haveAction = false;
			if (objectAction != null)
			{
				Delegate[] actionList = objectAction.GetInvocationList();
				foreach (Delegate d in actionList)
				{
					Handler _d = d as Handler;
					// Delegate equality means same target object and same method. Registering the
					// same instance method twice therefore leaves a single call on the chain.
					if (_d == _callback)
					{
						haveAction = true;
					}
				}
			}

			if (!haveAction)
			{
				objectAction += _callback;                        //字典中该事件已存在的可执行类型，在末尾添加
				_objectActions[_eventCommandName] = objectAction; //再写入字典
			}
		}
		else
		{
			//使用EventCommandName作为字典的Key，CSCallback作为值写入字典
			//字典的键值对用Key -- Value表示
			_objectActions.Add(_eventCommandName, _callback); //同时写入责任链字典
		}
	}

	public void RemoveListener(string _eventCommandName, Handler _callback)
	{
		Handler objectAction;
		if (_objectActions.TryGetValue(_eventCommandName, out objectAction))
		{
			if (objectAction != null)
			{
				// Removing the last callback makes the delegate null, and the check below then
				// deletes the key. An unknown callback leaves the chain unchanged.
				objectAction -= _callback;
				_objectActions[_eventCommandName] = objectAction;
				//如果多播委托已空，那么不如直接把字典移除了
				if (objectAction == null || objectAction.GetInvocationList().Length == 0)
				{
					_objectActions.Remove(_eventCommandName);
				}
			}
			else
				_objectActions.Remove(_eventCommandName);
		}
	}

	public void ClearListener(string _eventCommandName)
	{
		if (_objectActions.ContainsKey(_eventCommandName))
		{
			_objectActions.Remove(_eventCommandName);
		}
	}

	/// <summary>
	/// 派发事件
	/// </summary>
	/// <param name="_eventCommandName">事件的名字</param>
	/// <param name="_obj">一个预留字段可以是null</param>
	public void Dispatch(string _eventCommandName, object _obj = null)
	{
		Handler objectAction;
		if (_objectActions.TryGetValue(_eventCommandName, out objectAction))
		{
			objectAction.GetInvocationList();
			if (objectAction != null)
			{
				// Callbacks run in the order they were added.
				objectAction(_obj);
			}
		}
	}

	/// <summary>
	/// 清空事件监听派发
	/// </summary>
	public void Clear()
	{
		_objectActions.Clear();
	}
}
