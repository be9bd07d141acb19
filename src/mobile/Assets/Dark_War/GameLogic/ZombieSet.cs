/*
 * Holds a weighted list of zombie prefabs and instantiates one at its own position on request.
 * Each set adds itself to a static registry on Start and leaves it on OnDestroy, so
 * GetZombieSetById can find it by setID. Equality and hashing use setID alone, so two sets with
 * the same ID count as one registry entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public sealed class ZombieSet : MonoBehaviour {
	public int setID;
	
	private static HashSet<ZombieSet> allSets = new HashSet<ZombieSet>();
	
	public static ZombieSet GetZombieSetById(int id)
	{
		return allSets.Where(z => z.setID == id).FirstOrDefault();
	}

	[Tooltip("Zombie prefabs")]
	public GameObject[] zombies;
	[Tooltip("how often given zombie appears, in relation to the others")]
	public float[] weights;

	float weightTotal;

	void Start() {
		allSets.Add(this);
		// Mismatched arrays leave weightTotal at zero. Every roll is then 0, and with non-negative
		// weights the first prefab is chosen.
		if(weights.Length != zombies.Length) {
			return;
		}

		for(int i = 0; i < weights.Length; i++) {
			weightTotal += weights[i];
		}
	}
	
	public GameObject GetZombie() {
		
		float rand = Random.Range(0f, weightTotal);
		
		for(int i = 0; i < weights.Length; i++) {

			// Example: weights 1 and 3 give a total of 4. A roll of 2.5 minus 1 leaves 1.5, and
			// minus 3 goes below zero, so zombies[1] is chosen.
			rand -= weights[i];

			if(rand <= 0f) {
				return Instantiate(zombies[i], this.transform.position, Quaternion.identity) as GameObject;
			}
		}

		// Fallback for when the loop ends with a remainder still above zero, for instance from
		// float rounding.
		return Instantiate(zombies[0], this.transform.position, Quaternion.identity) as GameObject;
	}
	
	void OnDestroy() {
		allSets.Remove(this);
	}
	
	public override bool Equals(object obj) //note: Object.Equals is NOT allowed to modify this object
	{
		if (obj == null)
			return false;
		if (object.ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != typeof(ZombieSet))
			return false;

		ZombieSet other = (ZombieSet)obj;
		return (setID == other.setID);
	}
	
	public override int GetHashCode() //note: This should not return a value that could ever change over the lifetime of the object(s)
	{
		return setID.GetHashCode();
	}
}
