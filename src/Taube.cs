/*
 * Drives one launched clay disc. Awake plays its sound and sets mesh and debris scale. Start
 * launches it with a force, an upward constant force and a collider size picked by platform and
 * Global.Difficulty, and colours it by hitFirst. Update turns an isHit flag set elsewhere into a
 * single burst of smoke and debris and fades the disc beyond 50 units from the origin. It destroys
 * the disc when it falls, flies too far or a second after the hit, counting each removal.
 */
using System;
using UnityEngine;

[Serializable]
public class Taube : MonoBehaviour
{
	public bool isHighHouse;

	public bool hitFirst;

	public ParticleEmitter SmokeParticle;

	public GameObject DiscMesh;

	public GameObject DiscDebries;

	public int amountOfDebries = 8;

	public Material[] ColorOrder;

	public bool isHit;

	public int number;

	public float hitUnitlMeter = 0.8f;

	public Transform TutorialZielPunkt;

	private bool onlyOnceHit = true;

	private bool doveFirstMaterial;

	private float TimeAfterHit;

	public virtual void Awake()
	{
		// Sound is skipped when time runs at 15× or faster.
		if (MenuGameVars.oMenuSound && !(Time.timeScale >= 15))
		{
			GetComponent<AudioSource>().Play();
		}
		if (MenuGameVars.oDoveScale)
		{
			DiscMesh.transform.localScale = new Vector3(6, 12, 6);
			DiscDebries.transform.localScale = new Vector3(4, 4, 4);
		}
		else
		{
			DiscMesh.transform.localScale = new Vector3(4, 8, 4);
			DiscDebries.transform.localScale = new Vector3(3, 3, 3);
		}
	}

	public virtual void Start()
	{
		GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		// Mobile settings sit one step easier: mobile difficulty 1 matches desktop 0 and mobile 2
		// matches desktop 1. On each platform, higher difficulty means a faster forward launch and
		// a smaller collider.
		if (MenuGameVars.isMobile)
		{
			switch (Global.Difficulty)
			{
				case 0:
					if (isHighHouse)
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 128, 800);
						GetComponent<ConstantForce>().force = new Vector3(0, 8.7f, 0);
						boxCollider.size = new Vector3(3.5f, 3.5f, 3.5f);
					}
					else
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 150, 700);
						GetComponent<ConstantForce>().force = new Vector3(0, 8.7f, 0);
						boxCollider.size = new Vector3(3.5f, 3.5f, 3.5f);
					}
					break;
				case 1:
					if (isHighHouse)
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 160, 1000);
						GetComponent<ConstantForce>().force = new Vector3(0, 8, 0);
						boxCollider.size = new Vector3(3, 3, 3);
					}
					else
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 215, 1000);
						GetComponent<ConstantForce>().force = new Vector3(0, 8, 0);
						boxCollider.size = new Vector3(3, 3, 3);
					}
					break;
				case 2:
					if (isHighHouse)
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 220, 1400);
						GetComponent<ConstantForce>().force = new Vector3(0, 6, 0);
						boxCollider.size = new Vector3(2.5f, 2.5f, 2.5f);
					}
					else
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 325, 1400);
						GetComponent<ConstantForce>().force = new Vector3(0, 6, 0);
						boxCollider.size = new Vector3(2.5f, 2.5f, 2.5f);
					}
					break;
			}
		}
		else
		{
			switch (Global.Difficulty)
			{
				case 0:
					if (isHighHouse)
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 160, 1000);
						GetComponent<ConstantForce>().force = new Vector3(0, 8, 0);
						boxCollider.size = new Vector3(3, 3, 3);
					}
					else
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 215, 1000);
						GetComponent<ConstantForce>().force = new Vector3(0, 8, 0);
						boxCollider.size = new Vector3(3, 3, 3);
					}
					break;
				case 1:
					if (isHighHouse)
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 220, 1400);
						GetComponent<ConstantForce>().force = new Vector3(0, 6, 0);
						boxCollider.size = new Vector3(2.5f, 2.5f, 2.5f);
					}
					else
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 325, 1400);
						GetComponent<ConstantForce>().force = new Vector3(0, 6, 0);
						boxCollider.size = new Vector3(2.5f, 2.5f, 2.5f);
					}
					break;
				case 2:
					if (isHighHouse)
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 200, 1800);
						GetComponent<ConstantForce>().force = new Vector3(0, 7.5f, 0);
						boxCollider.size = new Vector3(2, 2, 2);
					}
					else
					{
						GetComponent<Rigidbody>().AddRelativeForce(0, 335, 1800);
						GetComponent<ConstantForce>().force = new Vector3(0, 6.5f, 0);
						boxCollider.size = new Vector3(2, 2, 2);
					}
					break;
			}
		}
		// The chosen material flag is passed to each debris piece on hit.
		if (hitFirst)
		{
			DiscMesh.GetComponent<Renderer>().material = ColorOrder[0];
			doveFirstMaterial = true;
		}
		else
		{
			DiscMesh.GetComponent<Renderer>().material = ColorOrder[1];
			doveFirstMaterial = false;
		}
	}

	public virtual void Update()
	{
		// Distance from the world origin drives both the fade and the out-of-range removal.
		float num = Vector3.Distance(new Vector3(0, 0, 0), transform.position);
		// onlyOnceHit makes the burst run once, and a hit below hitUnitlMeter waits until the disc
		// is at or above that height. If it never gets there, TimeAfterHit stays 0, so the removal
		// check fires once Time.time passes 1 second, with no burst and no DovesHitThisRound
		// count.
		if (isHit && onlyOnceHit && !(transform.position.y < hitUnitlMeter))
		{
			onlyOnceHit = false;
			TimeAfterHit = Time.time;
			UnityEngine.Object.Instantiate(SmokeParticle, transform.position, Quaternion.identity);
			DiscMesh.GetComponent<Renderer>().enabled = false;
			Global.DovesHitThisRound++;
			GameObject debris = null;
			for (int i = 0; i < amountOfDebries; i++)
			{
				// Each piece starts with the disc's velocity plus a random relative push and spin;
				// the integer Range overloads exclude their upper bound.
				debris = (GameObject)UnityEngine.Object.Instantiate(DiscDebries, transform.position, Quaternion.identity);
				debris.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity;
				debris.GetComponent<DiscDebris>().doveFirstMaterial = doveFirstMaterial;
				debris.GetComponent<Rigidbody>().AddRelativeForce(UnityEngine.Random.Range(-250, 250), UnityEngine.Random.Range(-85, 450), UnityEngine.Random.Range(-10, 150));
				debris.GetComponent<Rigidbody>().AddRelativeTorque(UnityEngine.Random.Range(1500, 5000), UnityEngine.Random.Range(1500, 5000), 0f);
			}
		}
		// Beyond 50 units, alpha falls linearly to 0 at 60; at 55 it is (60 - 55) / 10 = 0.5.
		if (!(num <= 50f))
		{
			float num2 = (60f - num) / 10f;
			if (!(num2 >= 0f))
			{
				num2 = 0f;
			}
			float num3 = num2;
			Color color = DiscMesh.GetComponent<Renderer>().material.color;
			float a = color.a = num3;
			Color color2 = DiscMesh.GetComponent<Renderer>().material.color = color;
		}
		// Any of the three conditions removes the disc and increments discsDestroyed, whether it
		// was hit or missed.
		if (transform.position.y < -4f || num > 60f || (isHit && !(Time.time - TimeAfterHit < 1f)))
		{
			Global.discsDestroyed++;
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
