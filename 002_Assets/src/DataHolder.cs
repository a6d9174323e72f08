/*
 * Unity component exposing a serialized public array of Unity object references.
 */
using System;
using UnityEngine;

public class DataHolder : MonoBehaviour {
    public UnityEngine.Object[] data;
}
