/*
 * Declares an empty, sealed, serializable class that holds no state or behavior.
 */
namespace Core
{
	using System;
	using Boo.Lang;
	using UnityEngine;
	
	/// <summary>
	/// Sealed, so no subclass can add members to it.
	/// </summary>
	[System.Serializable]
	public sealed class WebRequests : System.Object
	{
	}
}
