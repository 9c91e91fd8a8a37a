/*
 * Declares an empty component with no fields or methods, so attaching it adds no behavior.
 */
using System;

using UnityEngine;

[System.Serializable]
public class _readme : MonoBehaviour
{
}
