/*
 * Wraps Unity's Debug logging; Assert logs "Assert Failed!" plus the message when the condition is
 * false and returns the condition for the caller to test.
 */
using UnityEngine;

public class UDebug
{
	public static void  Log(object message)
	{
		Debug.Log(message);
	}

	public static void  LogError(object message)
	{
		Debug.LogError(message);
	}

	public static bool  Assert(bool bCondition)
	{
		return Assert(bCondition, string.Empty);
	}

	public static bool  Assert(bool bCondition, string strMsg)
	{
		if(!bCondition)
			Debug.LogError("Assert Failed! " + strMsg);

		return bCondition;
	}
}
