// Stand-in for the NGUI library (EventDelegate): a call of a script's method by name, as a
// button's onClick list holds them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class EventDelegate
{
	public MonoBehaviour target { get; private set; }
	public string methodName { get; private set; }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	// Runs the target's method (a coroutine method is started); a destroyed target is skipped.
	public void Execute()
	{
		if (target == null) return;
		MethodInfo method = target.GetType().GetMethod(methodName,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (method == null) throw new System.MissingMethodException(target.GetType().Name + "." + methodName);
		object result;
		try { result = method.Invoke(target, null); }
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			throw;
		}
		if (result is IEnumerator) target.StartCoroutine((IEnumerator)result);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}
}
