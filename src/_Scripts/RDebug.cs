/*
 * Both logging methods have empty bodies, so calls discard their argument.
 */
using UnityEngine;


public static class RDebug
{
	public static void RLog(object obj)
	{
    }

    public static void RLogError(object obj)
    {
	}  
}
