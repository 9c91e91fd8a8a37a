/*
 * Tints this object's material with the inspector color colr on start.
 */
using UnityEngine;

[System.Serializable]
public class LabelColor : MonoBehaviour
{
	public Color colr;
	public virtual void Start ()
	{
		renderer.material.color = colr;
	}
}
