/*
 * Registers the most recently awakened component as the static instance and tracks mouse presses
 * each frame; on release, a pointer that barely moved since the last held frame clears isMoved.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(UnityEngine.MeshRenderer))]
[RequireComponent(typeof(UnityEngine.MeshFilter))]
[RequireComponent(typeof(UnityEngine.AudioSource))]
public class DFMovieTexture : MonoBehaviour
{
	[NonSerialized] private static DFMovieTexture instance;

	[NonSerialized] private static int canceledDistance = 10;

	private bool _clicking;

	private Vector2 lastMousePos;

	private bool isMoved;

	public static DFMovieTexture GetInstance()
	{
		return instance;
	}

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButton(0))
		{
			_clicking = true;
			lastMousePos = Input.mousePosition;
			return;
		}

		if (_clicking)
		{
			Vector2 end = global::UnityEngine.Input.mousePosition;
			// sqrMagnitude is compared with 10 directly, so a move of less than about 3.16 pixels
			// counts as a tap.
			if ((this.lastMousePos - end).sqrMagnitude < canceledDistance) this.isMoved = false;
			this._clicking = false;
		}
	}

	public virtual void Initialize()
	{
	}
}
